/*
 * Runs a solo timed round where each correct touch swaps in a new player card and moves to the
 * next centre card. Elapsed time counts up in GameEnd every frame, and the round stops when it
 * reaches setGameTime. Every addTimeCount matches, addTime is taken off the elapsed time. The
 * centre deck cycles instead of running out. At the end, comboCount is saved as the latest and
 * best score for the difficulty.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TimeAttackMode : Card
{
    /// <summary>
    /// Starts at 0 so that the SetGameCard call in Start moves it to row 1, leaving row 0 as the
    /// player's first card.
    /// </summary>
    int curGameCard = 0;
    public GameObject gameCardObj;
    public GameObject cardObj;

    private GameObject curPlayerCard;

    private int gameCardCount;

    public Text[] monsterText;
    public string[] monsterStr;

    public Animator[] anim;

    public Text playerCountText;

    public GameObject comboText;
    public int comboCount;

    public GameObject touchEffect;
    public GameObject guideEffect;

    private bool touchCheckOn = true;

    private bool touchGuide = false;
    private float touchGuideTimeCheck;
   

    public float touchGuideTime;

    public int comMinTime;
    public int comMaxTime;

    private int orderLayer = 100;

    public GameObject gameFinishText;
    private bool gameFinish = false;

    public int setGameTime;
    /// <summary>
    /// Counts up from 0. Bonus time is given by subtracting from it, not by raising setGameTime.
    /// </summary>
    private float gameTime;

    public Slider timeSlider;
    public Text timeSliderText;

    public float addTime;
    public int addTimeCount;

    public Slider addTimeSlider;
    public Text addTimeSliderText;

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
    }

    public override void TouchToCheck(int num)
    {
        if (!touchCheckOn) return;
        if (gameFinish) return;

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            if (playerCard[num] == gameCard[curGameCard, i]) //카드 터치 성공시
            {
                StartCoroutine("TouchEffect", num);

                // The matched centre row becomes the player's new card, then the next row becomes
                // the centre card.
                SetPlayerCard(curGameCard);
                SetGameCard();
                comboText.SetActive(true);
                comboText.GetComponent<TextMeshProUGUI>().text = (++comboCount).ToString() + " COMBO";

                // comboCount is never reset in this mode, so it is also the total number of cards
                // won.
                playerCountText.text = comboCount.ToString() + "장 획득";

                // Example with addTimeCount 4: matches 4, 8 and 12 refill addTimeSlider to 1 and
                // remove addTime seconds, and the matches in between lower it to 0.75, 0.5 and
                // 0.25. addTimeCount must be nonzero, because % by zero throws.
                if (comboCount % addTimeCount == 0)
                {
                    addTimeSlider.value = 1;
                    gameTime -= addTime;

                    if (gameTime <= 0)
                    {
                      
                        // Clamped so the remaining time shown never goes above setGameTime.
                        gameTime = 0;
                    }
                }
                else
                {
                    addTimeSlider.value -= 0.25f;
                }

                break;
            }
            else if (i == gameCard.GetLength(1) - 1) //카드 터치 실패시
            {
                monsterText[num].gameObject.SetActive(true);
                // The int overload excludes 9, so the index is 0 to 8 and monsterStr needs at
                // least 9 entries.
                int rand = Random.Range(0,9);
                monsterText[num].text = monsterStr[rand];
                StartCoroutine("TouchPenalty", num);
            }
        }
    }

    public override void SetGameCard()
    {
        if (gameFinish) return;
        
        curGameCard++;
        gameCardCount--;

        // Example on Easy: Start leaves curGameCard 1 with count 19, so the first pass shows rows
        // 1 to 20. When the count drops below 0, the deck wraps to row 0 and from then on cycles
        // over every row.
        if(gameCardCount < 0)
        {
            curGameCard = 0;
            gameCardCount = gameCard.GetLength(0) - 1;
        }

        touchGuideTimeCheck = 0;

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            gameCardObj.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = cardSprite[gameCard[curGameCard, i]];
        }
    }

    public override void SetPlayerCard(int num)
    {
        if (gameFinish) return;
        // A new card object is made on every match and earlier ones are not removed here. The
        // higher sortingOrder draws it on top.
        curPlayerCard = Instantiate(cardObj, gameCardObj.transform.position, Quaternion.identity);
        curPlayerCard.name = "PlayerCard";
        curPlayerCard.GetComponent<SpriteRenderer>().sortingOrder = ++orderLayer;
        curPlayerCard.GetComponent<Animator>().SetBool("PlayerCard", true);

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            playerCard[i] = gameCard[num, i];
            curPlayerCard.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = cardSprite[playerCard[i]];
            curPlayerCard.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = ++orderLayer;
            // Keeps anim pointing at the current player card's symbols for TouchPenalty.
            anim[i] = curPlayerCard.transform.GetChild(i).GetComponent<Animator>();
        }
    }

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
  
    public IEnumerator TouchEffect(int num)
    {
        touchCheckOn = false;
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
        // The level only sets the length of the first pass. Any other level leaves 0, so the first
        // SetGameCard wraps straight to row 0.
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

    public void TouchGuide()
    {
        touchGuideTimeCheck += Time.deltaTime;

        // Runs every frame until a new centre card resets the timer. Because the break only exits
        // the inner loop, the guide lands on the last matching player symbol.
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

    public void GameEnd()
    {
        gameTime += Time.deltaTime;
        // Example: setGameTime 60 and gameTime 15.4 give a slider value of about 0.257, and the
        // text shows 60 - 15 = 45.
        timeSlider.value = gameTime / setGameTime;
        timeSliderText.text = (setGameTime - Mathf.Round(gameTime)).ToString();

        if (gameTime >= setGameTime)
        {
            // gameFinish makes Update stop calling this method, so GameResult is scheduled only
            // once.
            Invoke("GameResult", 3f);
            gameFinishText.SetActive(true);
            gameFinish = true;
            gameCardObj.SetActive(false);
        }
        
    }

    private void GameResult()
    {

        if (SelectGameLevel.curSceneName == "ComboMode_Easy")
        {
            // The best score is replaced only when beaten, while the current score is always
            // written. Any scene other than the Easy and Normal names uses the Hard keys, and
            // GameWin is loaded in every case.
            if (PlayerPrefs.GetInt("ComboMode_Easy_MaxCombo") < comboCount)
            {
                PlayerPrefs.SetInt("ComboMode_Easy_MaxCombo", comboCount);
            }

            PlayerPrefs.SetInt("ComboMode_Easy_CurCombo", comboCount);

        }
        else if (SelectGameLevel.curSceneName == "ComboMode_Normal")
        {
            if (PlayerPrefs.GetInt("ComboMode_Normal_MaxCombo") < comboCount)
            {
                PlayerPrefs.SetInt("ComboMode_Normal_MaxCombo", comboCount);
            }

            PlayerPrefs.SetInt("ComboMode_Normal_CurCombo", comboCount);

        }
        else
        {
            if (PlayerPrefs.GetInt("ComboMode_Hard_MaxCombo") < comboCount)
            {
                PlayerPrefs.SetInt("ComboMode_Hard_MaxCombo", comboCount);
            }

            PlayerPrefs.SetInt("ComboMode_Hard_CurCombo", comboCount);

        }



        SceneManager.LoadScene("GameWin");
    }
}
