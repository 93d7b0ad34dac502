/*
 * Runs a race between the player and a timed computer opponent over a shuffled deck held in the
 * inherited gameCard rows, each row being a card whose columns are sprite indices drawn on child
 * objects. Start deals row 0 to the player and row 1 to the computer, then shows the next row as
 * the shared game card. When a touched player entry also appears on the game card, the player
 * takes that row; otherwise a coroutine with a random wait gives it to the computer. When the
 * count runs out, GameResult compares the piles, saves stats to PlayerPrefs and loads a result
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClassicGameMode : Card
{
    public GameObject gameCardObj;
    public GameObject cardObj;
    GameObject curPlayerCard;
    GameObject curEnemyCard;
    /// <summary>
    /// Row shown as the game card. SetGameCard increments before reading, so starting at 1 makes
    /// the first game card row 2, after the two rows dealt in Start.
    /// </summary>
    int curGameCard = 1;

    /// <summary>
    /// Cards left to play; InitCardSet sets it and each SetGameCard decrements it, ending the game
    /// at zero.
    /// </summary>
    int gameCardCount;
    int playerCardCount;
    int enemyCardCount;
    public Text gameCardText;
    public Text playerCardText;
    public Text enemyCardText;

    public Animator[] anim;
    public GameObject comboText;
    public int comboCount;

    /// <summary>
    /// False for one second after each touch, so touches while TouchEffect or TouchPenalty runs are
    /// ignored.
    /// </summary>
    bool touchCheckOn = true;
    public GameObject touchEffect;
    public GameObject guideEffect;
    bool touchGuide;
    /// <summary>
    /// SetGameCard zeroes this; TouchGuide shows the hint once it reaches touchGuideTime.
    /// </summary>
    float touchGuideTimeCheck;
    public float touchGuideTime;

    /// <summary>
    /// Pre-incremented for every new card and each child so later cards draw above earlier ones:
    /// the first player card gets 101 and its children 102 onward.
    /// </summary>
    int orderLayer = 100;

    /// <summary>
    /// Random.Range with ints excludes the max, so bounds of 2 and 5 give waits of 2, 3 or 4
    /// seconds.
    /// </summary>
    public int comMinTime;
    public int comMaxTime;

    public GameObject gameFinishText;
    bool gameFinish;
    float playtime;
    private void Start()
    {
        // The count must be set before SetGameCard runs, and the deck shuffled before any row is
        // dealt.
        InitCardSet();
        BlendGameCard();

        // SetGameCard below replaces this with the count after drawing the first game card.
        gameCardText.text = gameCardCount.ToString() + LocaleXML.GetLocaleParams(300, PlayerPrefs.GetInt("Language"));
        playerCardText.text = playerCardCount.ToString() + LocaleXML.GetLocaleParams(301, PlayerPrefs.GetInt("Language"));
        enemyCardText.text = enemyCardCount.ToString() + LocaleXML.GetLocaleParams(301, PlayerPrefs.GetInt("Language"));
        SetGameCard();
        SetPlayerCard(0);
        SetEnemyCard(1);
        StartCoroutine("ComCHeckCard");
    }
    private void Update()
    {
        if (gameFinish) return;

        TouchGuide();
        playtime += Time.deltaTime;
    }

    /// <summary>
    /// A match against any column of the current game card rebuilds the player's card from that
    /// row, draws the next game card, restarts the computer's wait and raises the combo. The
    /// penalty runs only after the last column is checked without a match, since a match breaks out
    /// first.
    /// </summary>
    public override void TouchToCheck(int num)
    {
        if (!touchCheckOn) return;
        if (gameFinish) return;

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            if (playerCard[num] == gameCard[curGameCard, i])
            {
                StartCoroutine("TouchEffect", num);
                SetPlayerCard(curGameCard);
                SetGameCard();
                // Restarting by name resets the computer's random wait, so its old timer cannot
                // take the card just drawn.
                StopCoroutine("ComCHeckCard");
                StartCoroutine("ComCHeckCard");
                comboText.SetActive(true);
                comboText.GetComponent<TMPro.TextMeshProUGUI>().text = (++comboCount).ToString() + " COMBO";
                break;
            }
            if (i == gameCard.GetLength(1) -1)
            {
                StartCoroutine("TouchPenalty", num);
            }
        }
    }

    /// <summary>
    /// At zero remaining it hides the game card, sets gameFinish so later deals do nothing, and
    /// schedules GameResult three seconds later. Trace for Easy: Start leaves 19 cards at row 2,
    /// and the 19th later call reaches zero at row 21 without reading it, so rows 0 to 20 are used.
    /// </summary>
    public override void SetGameCard() //게임카드 결정
    {
        if (gameFinish) return;

        curGameCard++;
        gameCardText.text = (--gameCardCount).ToString() + LocaleXML.GetLocaleParams(300, PlayerPrefs.GetInt("Language"));

        if (gameCardCount <= 0)
        {
            Invoke("GameResult", 3);
            gameFinishText.SetActive(true);
            gameFinish = true;
            gameCardObj.SetActive(false);
            return;
        }

        touchGuideTimeCheck = 0f;
        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            gameCardObj.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = cardSprite[gameCard[curGameCard, i]];
        }
    }
    /// <summary>
    /// Stacks a new card instance on top, copies row num into playerCard and points anim at the new
    /// children, so later matches and penalties act on the newest card.
    /// </summary>
    public override void SetPlayerCard(int num) //개발자카드 결정
    {
        if (gameFinish) return;

        playerCardText.text = (++playerCardCount).ToString() + LocaleXML.GetLocaleParams(301, PlayerPrefs.GetInt("Language"));

        curPlayerCard = Instantiate(cardObj, gameCardObj.transform.position, Quaternion.identity);
        curPlayerCard.name = "PlayerCard";
        curPlayerCard.GetComponent<SpriteRenderer>().sortingOrder = ++orderLayer;
        curPlayerCard.GetComponent<Animator>().SetBool("PlayerCard", true);

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            playerCard[i] = gameCard[num, i];
            curPlayerCard.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = cardSprite[playerCard[i]];
            curPlayerCard.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = ++orderLayer;
            anim[i] = curPlayerCard.transform.GetChild(i).GetComponent<Animator>();
        }
    }
    /// <summary>
    /// Works like SetPlayerCard but for the computer's pile, without anim references, since touches
    /// only act on the player's card.
    /// </summary>
    public override void SetEnemyCard(int num) //컴퓨터 결정
    {
        if (gameFinish) return;

        enemyCardText.text = (++enemyCardCount).ToString() + LocaleXML.GetLocaleParams(301, PlayerPrefs.GetInt("Language"));

        curEnemyCard = Instantiate(cardObj, gameCardObj.transform.position, Quaternion.identity);
        curEnemyCard.name = "EnemyCard";
        curEnemyCard.GetComponent<SpriteRenderer>().sortingOrder = ++orderLayer;
        curEnemyCard.GetComponent<Animator>().SetBool("EnemyCard", true);

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            enemyCard[i] = gameCard[num, i];
            curEnemyCard.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = cardSprite[enemyCard[i]];
            curEnemyCard.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = ++orderLayer;
        }
    }

    /// <summary>
    /// Swaps whole rows 100 times at random, keeping each card's columns together; when a equals b,
    /// that pass leaves the deck unchanged.
    /// </summary>
    public override void BlendGameCard()
    {
        int a = 0;
        int b = 0;
        for (int j = 0; j < 100; j++)
        {
            a = Random.Range(0, gameCard.GetLength(0));
            b = Random.Range(0, gameCard.GetLength(0));

            for (int i = 0; i < gameCard.GetLength(1); i++)
            {
                int temp = gameCard[a, i];
                gameCard[a, i] = gameCard[b, i];
                gameCard[b, i] = temp;
            }
        }
    }
    /// <summary>
    /// After a random whole-second wait it gives the current game card to the computer, draws the
    /// next, resets the player's combo and restarts itself, looping until a match restarts it.
    /// </summary>
    public IEnumerator ComCHeckCard()
    {        
        int time = Random.Range(comMinTime, comMaxTime);      

        yield return new WaitForSeconds(time);
        SetEnemyCard(curGameCard);
        SetGameCard();
        comboCount = 0;

        StartCoroutine("ComCHeckCard");
    }
    /// <summary>
    /// The effect is parented to the player's card so it moves with it.
    /// </summary>
    public IEnumerator TouchEffect(int num)
    {
        touchCheckOn = false;

        GameObject effect = Instantiate(touchEffect, curPlayerCard.transform.position, Quaternion.identity);
        effect.transform.parent = curPlayerCard.transform;
        effect.transform.position = curPlayerCard.transform.GetChild(num).transform.position;

        yield return new WaitForSeconds(1f);
        touchCheckOn = true;
    }
    /// <summary>
    /// Holds the touched child's Touch animator flag on for the one-second block.
    /// </summary>
    public IEnumerator TouchPenalty(int num)
    {
        touchCheckOn = false;

        anim[num].SetBool("Touch", true);

        yield return new WaitForSeconds(1f);
        touchCheckOn = true;
        anim[num].SetBool("Touch", false);
    }

    /// <summary>
    /// A level outside these three cases leaves the count at 0.
    /// </summary>
    public override void InitCardSet()
    {
        switch (level)
        {
            case GameLevel.Hard:
                gameCardCount = 56;
                break;
            case GameLevel.Normal:
                gameCardCount = 30;
                break;
            case GameLevel.Easy:
                gameCardCount = 20;
                break;
        }
    }

    /// <summary>
    /// A tie counts as a loss, since only more player cards than computer cards wins. For each
    /// difficulty it bumps the win or lose counter, adds to the total playtime, stores
    /// CurrentPlayTime and keeps the smaller fastest time, all truncated to whole seconds. An
    /// unmatched scene name saves nothing but still loads a scene.
    /// </summary>
    void GameResult()
    {
        int win = 1;
        int lose = 1;
        // Kept because playtime is overwritten with the running total below.
        float fastTime = playtime;

        if (playerCardCount > enemyCardCount)
        {
            switch (SelectGameLevel.curSceneName)
            {
                case "ClassicMode_Easy":
                    win = PlayerPrefs.GetInt("ClassicMode_Easy_Win") + 1;
                    PlayerPrefs.SetInt("ClassicMode_Easy_Win", win);
                    playtime = PlayerPrefs.GetInt("ClassicMode_Easy_TotalPlaytime") + playtime;
                    PlayerPrefs.SetInt("ClassicMode_Easy_TotalPlaytime", (int)playtime);
                    PlayerPrefs.SetInt("CurrentPlayTime", (int)fastTime);
                    // GetInt returns 0 for a missing key, which no time would beat, so the HasKey
                    // test lets the first game set the fastest time.
                    if (PlayerPrefs.GetInt("ClassicMode_Easy_FastPlaytime") > (int)fastTime || !PlayerPrefs.HasKey("ClassicMode_Easy_FastPlaytime"))
                    {
                        PlayerPrefs.SetInt("ClassicMode_Easy_FastPlaytime", (int)fastTime);
                    }
                    break;
                case "ClassicMode_Normal":
                    win = PlayerPrefs.GetInt("ClassicMode_Normal_Win") + 1;
                    PlayerPrefs.SetInt("ClassicMode_Normal_Win", win);
                    playtime = PlayerPrefs.GetInt("ClassicMode_Normal_TotalPlaytime") + playtime;
                    PlayerPrefs.SetInt("ClassicMode_Normal_TotalPlaytime", (int)playtime);
                    PlayerPrefs.SetInt("CurrentPlayTime", (int)fastTime);
                    if (PlayerPrefs.GetInt("ClassicMode_Normal_FastPlaytime") > (int)fastTime || !PlayerPrefs.HasKey("ClassicMode_Normal_FastPlaytime"))
                    {
                        PlayerPrefs.SetInt("ClassicMode_Normal_FastPlaytime", (int)fastTime);
                    }
                    break;
                case "ClassicMode_Hard":
                    win = PlayerPrefs.GetInt("ClassicMode_Hard_Win") + 1;
                    PlayerPrefs.SetInt("ClassicMode_Hard_Win", win);
                    playtime = PlayerPrefs.GetInt("ClassicMode_Hard_TotalPlaytime") + playtime;
                    PlayerPrefs.SetInt("ClassicMode_Hard_TotalPlaytime", (int)playtime);
                    PlayerPrefs.SetInt("CurrentPlayTime", (int)fastTime);
                    if (PlayerPrefs.GetInt("ClassicMode_Hard_FastPlaytime") > (int)fastTime || !PlayerPrefs.HasKey("ClassicMode_Hard_FastPlaytime"))
                    {
                        PlayerPrefs.SetInt("ClassicMode_Hard_FastPlaytime", (int)fastTime);
                    }
                    break;
            }
            UnityEngine.SceneManagement.SceneManager.LoadScene("GameWin");
        }

        else
        {
            switch (SelectGameLevel.curSceneName)
            {
                case "ClassicMode_Easy":
                    lose = PlayerPrefs.GetInt("ClassicMode_Easy_Lose") + 1;
                    PlayerPrefs.SetInt("ClassicMode_Easy_Lose", lose);
                    playtime = PlayerPrefs.GetInt("ClassicMode_Easy_TotalPlaytime") + playtime;
                    PlayerPrefs.SetInt("ClassicMode_Easy_TotalPlaytime", (int)playtime);
                    PlayerPrefs.SetInt("CurrentPlayTime", (int)fastTime);
                    if (PlayerPrefs.GetInt("ClassicMode_Easy_FastPlaytime") > (int)fastTime || !PlayerPrefs.HasKey("ClassicMode_Easy_FastPlaytime"))
                    {
                        PlayerPrefs.SetInt("ClassicMode_Easy_FastPlaytime", (int)fastTime);
                    }
                    break;
                case "ClassicMode_Normal":
                    lose = PlayerPrefs.GetInt("ClassicMode_Normal_Lose") + 1;
                    PlayerPrefs.SetInt("ClassicMode_Normal_Lose", lose);
                    playtime = PlayerPrefs.GetInt("ClassicMode_Normal_TotalPlaytime") + playtime;
                    PlayerPrefs.SetInt("ClassicMode_Normal_TotalPlaytime", (int)playtime);
                    PlayerPrefs.SetInt("CurrentPlayTime", (int)fastTime);
                    if (PlayerPrefs.GetInt("ClassicMode_Normal_FastPlaytime") > (int)fastTime || !PlayerPrefs.HasKey("ClassicMode_Normal_FastPlaytime"))
                    {
                        PlayerPrefs.SetInt("ClassicMode_Normal_FastPlaytime", (int)fastTime);
                    }
                    break;
                case "ClassicMode_Hard":
                    lose = PlayerPrefs.GetInt("ClassicMode_Hard_Lose") + 1;
                    PlayerPrefs.SetInt("ClassicMode_Hard_Lose", lose);
                    playtime = PlayerPrefs.GetInt("ClassicMode_Hard_TotalPlaytime") + playtime;
                    PlayerPrefs.SetInt("ClassicMode_Hard_TotalPlaytime", (int)playtime);
                    PlayerPrefs.SetInt("CurrentPlayTime", (int)fastTime);
                    if (PlayerPrefs.GetInt("ClassicMode_Hard_FastPlaytime") > (int)fastTime || !PlayerPrefs.HasKey("ClassicMode_Hard_FastPlaytime"))
                    {
                        PlayerPrefs.SetInt("ClassicMode_Hard_FastPlaytime", (int)fastTime);
                    }
                    break;
            }
            UnityEngine.SceneManagement.SceneManager.LoadScene("GameLose");
        }
    }
    /// <summary>
    /// Before touchGuideTime passes it hides the guide; after that, it moves the guide onto a
    /// player entry that also appears on the game card. The break leaves only the inner loop, so
    /// when several entries match, the guide ends on the last one.
    /// </summary>
    public void TouchGuide()
    {       
        touchGuideTimeCheck += Time.deltaTime;
        if (touchGuideTimeCheck >= touchGuideTime)
        {
            for (int i = 0; i < gameCard.GetLength(1); i++)
            {
                for (int j = 0; j < gameCard.GetLength(1); j++)
                {
                    if (playerCard[i] == gameCard[curGameCard, j])
                    {
                        guideEffect.SetActive(true);

                        guideEffect.transform.parent = curPlayerCard.transform;
                        guideEffect.transform.position = curPlayerCard.transform.GetChild(i).transform.position;

                        break;
                    }
                }
            }
        }
        else if(touchGuideTimeCheck < touchGuideTime)
        {
            guideEffect.SetActive(false);
        }
    }
}
