/*
 * Runs a solo combo mode over the same kind of shuffled rows: the player keeps matching a touched
 * entry against the current game card, and each match takes that row and draws the next. Each game
 * card gets setGameTime seconds on its own clock, which SetGameCard resets, so the game ends the
 * first time a card goes unmatched for that long. Rows cycle by wrapping curGameCard, so the deck
 * never runs out, and GameResult saves combo and time stats before loading the win scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComboGameMode : Card
{
    /// <summary>
    /// Starts at 0 with row 0 dealt to the player; SetGameCard increments first, so the first game
    /// card is row 1.
    /// </summary>
    int curGameCard;
    public GameObject gameCardObj;
    public GameObject cardObj;
    GameObject curPlayerCard;

    int gameCardCount;

    public Animator[] anim;
    public GameObject comboText;
    /// <summary>
    /// Counts matches; this class only increments it, so GameResult saves every match of the game.
    /// </summary>
    public int comboCount;

    bool touchCheckOn = true;
    public GameObject touchEffect;
    public GameObject guideEffect;
    bool touchGuide;
    float touchGuideTimeCheck;
    public float touchGuideTime;

    /// <summary>
    /// Pre-incremented for each card and child so newer cards draw on top.
    /// </summary>
    int orderLayer = 100;

    public GameObject gameFinishText;
    bool gameFinish;

    /// <summary>
    /// Seconds allowed per game card; gameTime counts up from each SetGameCard.
    /// </summary>
    public int setGameTime;
    float gameTime;
    public Slider timeSlider;
    public Text timeSliderText;
    float playtime;
    private void Start()
    {
        InitCardSet();
        BlendGameCard();
        SetPlayerCard(0);
        SetGameCard();
    }
    private void Update()
    {
        if (gameFinish) return;

        TouchGuide();
        GameEnd();
        playtime += Time.deltaTime;
    }

    /// <summary>
    /// On a match against any column of the current game card, it rebuilds the player's card from
    /// that row, draws the next card and raises the combo. The penalty runs only after the last
    /// column fails.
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
                comboText.SetActive(true);
                comboText.GetComponent<TMPro.TextMeshProUGUI>().text = (++comboCount).ToString() + " COMBO";
                break;
            }
            if (i == gameCard.GetLength(1) - 1)
            {
                StartCoroutine("TouchPenalty", num);
            }
        }
    }

    /// <summary>
    /// Resetting gameTime gives each new card a full setGameTime. With Easy's count of 21, the
    /// index runs from 1 to 20 and then wraps to 0, so rows 0 to 20 repeat in the same shuffled
    /// order.
    /// </summary>
    public override void SetGameCard() //게임카드 결정
    {
        if (gameFinish) return;

        gameTime = 0f;
        curGameCard++;
        touchGuideTimeCheck = 0f;

        if(curGameCard == gameCardCount)
        {
            curGameCard = 0;
        }

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            gameCardObj.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = cardSprite[gameCard[curGameCard, i]];
        }
    }
    /// <summary>
    /// Stacks a new card on top, copies row num into playerCard and repoints anim so penalties
    /// animate the newest card.
    /// </summary>
    public override void SetPlayerCard(int num) //개발자카드 결정
    {
        if (gameFinish) return;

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
    /// Swaps whole rows 100 times at random, keeping each card's columns together.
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
    /// Blocks touches for one second; the effect follows the player's card.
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
    /// Blocks touches for one second while the touched child's Touch flag is on.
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
    /// Each count is one more than ClassicGameMode's for the same level; here it is the number of
    /// rows before curGameCard wraps.
    /// </summary>
    public override void InitCardSet()
    {
        switch (level)
        {
            case GameLevel.Hard:
                gameCardCount = 57;
                break;
            case GameLevel.Normal:
                gameCardCount = 31;
                break;
            case GameLevel.Easy:
                gameCardCount = 21;
                break;
        }
    }
    /// <summary>
    /// Once touchGuideTime passes, it shows the guide over a player entry that also appears on the
    /// game card; because of the inner break, the last matching entry wins.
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
        else if (touchGuideTimeCheck < touchGuideTime)
        {
            guideEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Runs every frame until the finish. It shows elapsed time as a slider fraction and the
    /// remaining time rounded to tenths: with setGameTime 5 and gameTime 1.23, 12.3 rounds to 12,
    /// giving 1.2 and leaving 3.8 shown.
    /// </summary>
    public void GameEnd()
    {
        gameTime += Time.deltaTime;
        timeSlider.value = gameTime / setGameTime;
        timeSliderText.text = (setGameTime - Mathf.Round(gameTime * 10.0f) * 0.1).ToString();

        if (gameTime >= setGameTime) //게임종료
        {            
            Invoke("GameResult", 3);
            gameFinishText.SetActive(true);
            gameFinish = true;
            gameCardObj.SetActive(false);
            return;
        }
    }

    /// <summary>
    /// Keys follow the scene name, any name other than Easy or Normal uses the Hard keys, and the
    /// win scene always loads. CurCombo always gets this game's combo and MaxCombo rises only when
    /// beaten. The stored fast time is replaced only by a larger one, and a missing key reads as 0,
    /// so any game lasting at least one second sets it the first time.
    /// </summary>
    void GameResult()
    {
        // Kept because playtime is overwritten with the running total.
        float fastTime = playtime; 
        if (SelectGameLevel.curSceneName == "ComboMode_Easy")
        {
            if (PlayerPrefs.GetInt("ComboMode_Easy_MaxCombo") < comboCount)
            {
                PlayerPrefs.SetInt("ComboMode_Easy_MaxCombo", comboCount);
                PlayerPrefs.SetInt("ComboMode_Easy_CurCombo", comboCount);
            }
            else
            {
                PlayerPrefs.SetInt("ComboMode_Easy_CurCombo", comboCount);
            }
            playtime = PlayerPrefs.GetInt("ComboMode_Easy_TotalPlaytime") + playtime;
            PlayerPrefs.SetInt("ComboMode_Easy_TotalPlaytime", (int)playtime);
            PlayerPrefs.SetInt("CurrentPlayTime", (int)fastTime);
            if (PlayerPrefs.GetInt("ComboMode_Easy_FastPlaytime") < (int)fastTime)
            {
                PlayerPrefs.SetInt("ComboMode_Easy_FastPlaytime", (int)fastTime);
            }
        }
        else if (SelectGameLevel.curSceneName == "ComboMode_Normal")
        {
            if (PlayerPrefs.GetInt("ComboMode_Normal_MaxCombo") < comboCount)
            {
                PlayerPrefs.SetInt("ComboMode_Normal_MaxCombo", comboCount);
                PlayerPrefs.SetInt("ComboMode_Normal_CurCombo", comboCount);
            }
            else
            {
                PlayerPrefs.SetInt("ComboMode_Normal_CurCombo", comboCount);
            }
            playtime = PlayerPrefs.GetInt("ComboMode_Normal_TotalPlaytime") + playtime;
            PlayerPrefs.SetInt("ComboMode_Normal_TotalPlaytime", (int)playtime);
            PlayerPrefs.SetInt("CurrentPlayTime", (int)fastTime);
            if (PlayerPrefs.GetInt("ComboMode_Normal_FastPlaytime") < (int)fastTime)
            {
                PlayerPrefs.SetInt("ComboMode_Normal_FastPlaytime", (int)fastTime);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("ComboMode_Hard_MaxCombo") < comboCount)
            {
                PlayerPrefs.SetInt("ComboMode_Hard_MaxCombo", comboCount);
                PlayerPrefs.SetInt("ComboMode_Hard_CurCombo", comboCount);
            }
            else
            {
                PlayerPrefs.SetInt("ComboMode_Hard_CurCombo", comboCount);
            }
            playtime = PlayerPrefs.GetInt("ComboMode_Hard_TotalPlaytime") + playtime;
            PlayerPrefs.SetInt("ComboMode_Hard_TotalPlaytime", (int)playtime);
            PlayerPrefs.SetInt("CurrentPlayTime", (int)fastTime);
            if (PlayerPrefs.GetInt("ComboMode_Hard_FastPlaytime") < (int)fastTime)
            {
                PlayerPrefs.SetInt("ComboMode_Hard_FastPlaytime", (int)fastTime);
            }
        }
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameWin");
    }
}
