/*
 * Plays a timed card-matching round against a computer timer, using the gameCard rows, playerCard,
 * enemyCard and cardSprite from Card. The row at curGameCard is the centre card. When the player
 * touches one of their own symbols that also appears on the centre card, that row goes to the
 * enemy pile and the next centre card is shown. When the random timer in ComCHeckCard runs out
 * first, the centre row becomes the player's card. Once the centre deck runs out, GameResult
 * compares the two piles and stores a win or lose tally.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ThirdGameMode : Card
{
    public GameObject gameCardObj;
    public GameObject cardObj;

    GameObject curPlayerCard;
    GameObject curEnemyCard;
    private int gameCardCount;

    private int playerCardCount;
    private int enemyCardCount;

    public Text gameCardText;
    public Text playerCardText;
    public Text enemyCardText;

    public Text[] monsterText;
    public string[] monsterStr;

    public Animator[] anim;

    public GameObject comboText;
    public int comboCount;

    public GameObject touchEffect;
    public GameObject guideEffect;

    /// <summary>
    /// Starts at 1 because Start deals rows 0 and 1 as the player and enemy cards, and SetGameCard
    /// increments before it draws, so the first centre card is row 2.
    /// </summary>
    private int curGameCard = 1;
    private bool touchCheckOn = true;

    private bool touchGuide = false;
    private float touchGuideTimeCheck;

    public float touchGuideTime;

    public int comMinTime;
    public int comMaxTime;

    /// <summary>
    /// Goes up for every card and symbol created, so each newly dealt card draws above all earlier
    /// ones.
    /// </summary>
    private int orderLayer = 100;

    public GameObject gameFinishText;
    private bool gameFinish = false;

    private void Start()
    {
        InitCardSet();
        BlendGameCard();
        SetGameCard();
        SetPlayerCard(0);
        SetEnemyCard(1);
        gameCardText.text = gameCardCount + "장 남음";
        playerCardText.text = playerCardCount + "장 획득";
        enemyCardText.text = enemyCardCount + "장 획득";
        // Started by name so that TouchToCheck can stop it by the same name and restart it.
        StartCoroutine("ComCHeckCard");
    }

    private void Update()
    {
        if (gameFinish) return;
        TouchGuide();
    }

    public override void TouchToCheck(int num)
    {
        // touchCheckOn is cleared for one second by TouchEffect or TouchPenalty, so taps during
        // that time are ignored.
        if (!touchCheckOn) return;
        if (gameFinish) return;

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            // Success is taken on the first matching column. Failure is reported only once the
            // last column has been checked with no match.
            if (playerCard[num] == gameCard[curGameCard, i]) //카드 터치 성공시
            {
                StartCoroutine("TouchEffect", num);

                SetEnemyCard(curGameCard);
                SetGameCard();
                // Stopping and restarting gives the computer a fresh random delay after every
                // player success.
                StopCoroutine("ComCHeckCard");
                StartCoroutine("ComCHeckCard");
                comboText.SetActive(true);
                comboText.GetComponent<TextMeshProUGUI>().text = (++comboCount).ToString() + " COMBO";
                break;
            }
            else if (i == gameCard.GetLength(1) - 1) //카드 터치 실패시
            {
                monsterText[num].gameObject.SetActive(true);
                // The int overload excludes 20, so the index is 0 to 19 and monsterStr needs at
                // least 20 entries.
                int rand = Random.Range(0, 20);
                monsterText[num].text = monsterStr[rand];
                StartCoroutine("TouchPenalty", num);
            }
        }
    }

    public override void SetGameCard()
    {
        if (gameFinish) return;

        // curGameCard plus gameCardCount stays constant. On Hard it is 1 + 56 = 57, so the last
        // row drawn is 56 (when the count is 1). When the count reaches 0, the method returns
        // before indexing, and the result scene follows after 3 seconds.
        curGameCard++;
        gameCardCount--;
        gameCardText.text = gameCardCount + "장 남음";

        if (gameCardCount <= 0)
        {
            Invoke("GameResult",3f);
            gameFinishText.SetActive(true);
            // Once set, every Set method and TouchToCheck return at once, and Update stops the
            // guide.
            gameFinish = true;
            gameCardObj.SetActive(false);
            return;
        }

        // Restarts the hint countdown for each new centre card.
        touchGuideTimeCheck = 0;

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            gameCardObj.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = cardSprite[gameCard[curGameCard, i]];
        }
    }

    public override void SetPlayerCard(int num)
    {
        if (gameFinish) return;
        playerCardText.text = (++playerCardCount) + "장 획득";

        // A new card object is made on every call and earlier ones are not removed here. The
        // higher sortingOrder puts the new one on top.
        curPlayerCard = Instantiate(cardObj, gameCardObj.transform.position, Quaternion.identity);
        curPlayerCard.name = "PlayerCard";
        curPlayerCard.GetComponent<SpriteRenderer>().sortingOrder = ++orderLayer;
        curPlayerCard.GetComponent<Animator>().SetBool("PlayerCard", true);

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            playerCard[i] = gameCard[num, i];
            curPlayerCard.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = cardSprite[playerCard[i]];
            curPlayerCard.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = ++orderLayer;
            // anim always holds the animators of the current player card, so TouchPenalty animates
            // the symbol the player just touched.
            anim[i] = curPlayerCard.transform.GetChild(i).GetComponent<Animator>();
        }
    }

    public override void SetEnemyCard(int num)
    {
        if (gameFinish) return;
        enemyCardText.text = (++enemyCardCount) + "장 획득";
        curEnemyCard = Instantiate(cardObj, gameCardObj.transform.position, Quaternion.identity);
        curEnemyCard.name = "EnemyCard";
        curEnemyCard.GetComponent<SpriteRenderer>().sortingOrder = ++orderLayer;
        curEnemyCard.GetComponent<Animator>().SetBool("EnemyCard", true);

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            // Only enemyCard is filled here, and anim is left alone, so touches still refer to the
            // player's card.
            enemyCard[i] = gameCard[num, i];
            curEnemyCard.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = cardSprite[enemyCard[i]];
            curEnemyCard.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = ++orderLayer;
        }
    }

    /// <summary>
    /// Swaps 100 random pairs of whole rows, so the symbols inside each row stay together. a may
    /// equal b, which gives a harmless no-op swap.
    /// </summary>
    public override void BlendGameCard()
    {
        int a;
        int b = 0;

        for (int i = 0; i < 100; i++)
        {
            a = UnityEngine.Random.Range(0, gameCard.GetLength(0));
            b = UnityEngine.Random.Range(0, gameCard.GetLength(0));

            for (int j = 0; j < gameCard.GetLength(1); j++)
            {
                int temp = gameCard[a, j];
                gameCard[a, j] = gameCard[b, j];
                gameCard[b, j] = temp;
            }
        }
    }

    public IEnumerator ComCHeckCard()
    {
        // With ints, Random.Range excludes comMaxTime, so the delay is comMinTime to comMaxTime -
        // 1 whole seconds. After it ends, the centre row becomes the player's card and the combo
        // resets to 0.
        int time = UnityEngine.Random.Range(comMinTime, comMaxTime);
        yield return new WaitForSeconds(time);
        SetPlayerCard(curGameCard);
        SetGameCard();
        comboCount = 0;
        StartCoroutine("ComCHeckCard");
    }

    public IEnumerator TouchEffect(int num)
    {
        touchCheckOn = false;
        // The effect is parented to the current player card so it moves with that card.
        GameObject effect = Instantiate(touchEffect, curPlayerCard.transform.position, Quaternion.identity);
        effect.transform.parent = curPlayerCard.transform;
        effect.transform.position = curPlayerCard.transform.GetChild(num).transform.position;

        yield return new WaitForSeconds(1f);
        touchCheckOn = true;
    }

    public IEnumerator TouchPenalty(int num)
    {
        touchCheckOn = false;
        anim[num].SetBool("Touch", true);
        yield return new WaitForSeconds(1f);
        touchCheckOn = true;
        anim[num].SetBool("Touch", false);

    }

    public override void InitCardSet()
    {
        // A level outside these three leaves gameCardCount at 0, so the first SetGameCard drops it
        // to -1 and ends the round.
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

    private void GameResult()
    {
        int count = 1;

        // The result is a win only when the player pile is smaller than the enemy pile, so a tie
        // counts as a loss.
        if (playerCardCount < enemyCardCount)
        {
            // count starts at 1, so one is added to the stored tally (0 if the key is absent). A
            // scene name not listed here updates nothing but still loads the result scene.
            switch (SelectGameLevel.curSceneName)
            {
                case "FirstMode_Easy":
                    count += PlayerPrefs.GetInt("ThirdMode_Easy_Win");
                    PlayerPrefs.SetInt("ThirdMode_Easy_Win", count);
                    break;

                case "FirstMode_Normal":
                    count += PlayerPrefs.GetInt("ThirdMode_Normal_Win");
                    PlayerPrefs.SetInt("ThirdMode_Normal_Win", count);
                    break;

                case "FirstMode_Hard":
                    count += PlayerPrefs.GetInt("ThirdMode_Hard_Win");
                    PlayerPrefs.SetInt("ThirdMode_Hard_Win", count);
                    break;
            }
            SceneManager.LoadScene("GameWin");
        }
        else
        {
            switch (SelectGameLevel.curSceneName)
            {
                case "FirstMode_Easy":
                    count += PlayerPrefs.GetInt("ThirdMode_Easy_Lose");
                    PlayerPrefs.SetInt("ThirdMode_Easy_Lose", count);
                    break;

                case "FirstMode_Normal":
                    count += PlayerPrefs.GetInt("ThirdMode_Normal_Lose");
                    PlayerPrefs.SetInt("ThirdMode_Normal_Lose", count);
                    break;

                case "FirstMode_Hard":
                    count += PlayerPrefs.GetInt("ThirdMode_Hard_Lose");
                    PlayerPrefs.SetInt("ThirdMode_Hard_Lose", count);
                    break;
            }

            SceneManager.LoadScene("GameLose");
        }
    }

    public void TouchGuide()
    {
       // Runs every frame until a new centre card resets the timer. The break only leaves the
       // inner loop, so when several player symbols match, the guide ends up on the last one.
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
       else
       {
           guideEffect.SetActive(false);
       }
    }
    
}
