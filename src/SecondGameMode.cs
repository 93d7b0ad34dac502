/*
 * Runs a survival card-matching round in which the player races three computer opponents to empty
 * a hand of cards. Start sizes every array for the chosen level, shuffles the deck rows, and then
 * lets InitGameSet deal one card per hand per round until each hand is full, after which one more
 * card becomes the centre card. gameCardInfo always holds the centre card's symbols. The player's
 * symbol taps (TouchToCheck) and the opponents' timed coroutines (CheckEnemyCard_n) both replace
 * it and pop the top card of their hand. When the player's hand empties, GameResult counts the
 * opponents who emptied first, saves ranking and playtime to PlayerPrefs, and loads the win or
 * lose scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 이 스크립트는 서바이벌모드입니다
/// 난이도에 따라 카드의 갯수가 다릅니다
/// 적보다 먼저 카드를 모두 사용하세요
/// </summary>

public class SecondGameMode : Card
{
    //게임설정
    int gameSet;
    /// <summary>
    /// Row index of the last deck card handed out; it starts at -1 so that the first pre-increment
    /// deals row 0.
    /// </summary>
    int curGameCard = -1;
    /// <summary>
    /// Hand size for the level; the Set*Card methods use it to clamp their counters back to the
    /// top-card index once a hand is full.
    /// </summary>
    int cardCountLimit;

    //오브젝트
    public GameObject gameCardObj;
    public GameObject cardObj;

    /// <summary>
    /// Card objects of each hand, indexed by position; the top card sits at the index held by the
    /// matching count field.
    /// </summary>
    GameObject[] curPlayerCard;
    GameObject[] curEnemyCard_1;    //1P
    GameObject[] curEnemyCard_2;    //2P
    GameObject[] curEnemyCard_3;    //3P

    //카드 체크변수
    int gameCardCount;
    /// <summary>
    /// During dealing this is the next free slot; after dealing and during play it is the index of
    /// the top card, reaching -1 when the hand is empty.
    /// </summary>
    int playerCardCount;
    int enemyCardCount_1;
    int enemyCardCount_2;
    int enemyCardCount_3;
    /// <summary>
    /// Plays left for opponent 1; it starts at the hand size and is decremented on every timer
    /// expiry, so zero or less means that opponent has emptied its hand, which GameResult reads.
    /// </summary>
    int enemyCardCheck_1;
    int enemyCardCheck_2;
    int enemyCardCheck_3;

    /// <summary>
    /// Symbol ids per card in a hand, as [card index, symbol slot]; the column count must equal
    /// gameCard.GetLength(1), because every loop over symbols uses that bound.
    /// </summary>
    int[,] playerCardInfo;
    int[,] enemyCardInfo_1;
    int[,] enemyCardInfo_2;
    int[,] enemyCardInfo_3;
    /// <summary>
    /// Symbols of the card currently in the centre; it is rewritten whenever anyone plays a card.
    /// </summary>
    int[] gameCardInfo;

    //남아있는 카드 표시
    public Text playerCardText;
    public Text enemyCardText_1;
    public Text enemyCardText_2;
    public Text enemyCardText_3;

    //연출설정
    bool touchCheckOn;
    /// <summary>
    /// Running sorting order; each assignment pre-increments it, so every newly drawn or played
    /// card and its symbols render above everything set earlier.
    /// </summary>
    int orderLayer = 100;

    /// <summary>
    /// Animators of the symbol children on the player's top card; TouchPenalty indexes it by the
    /// touched symbol slot, so it is refreshed whenever the top card changes.
    /// </summary>
    public Animator[] anim;
    public GameObject touchEffect;

    public GameObject guideEffect;
    bool touchGuide;
    /// <summary>
    /// Seconds since the last card was played by anyone; TouchGuide compares it with
    /// touchGuideTime.
    /// </summary>
    float touchGuideTimeCheck;
    public float touchGuideTime;

    /// <summary>
    /// Bounds for the opponents' random delay in whole seconds; the integer Random.Range excludes
    /// the maximum, so min 2 and max 5 gives 2, 3 or 4.
    /// </summary>
    public int comMinTime;
    public int comMaxTime;

    public GameObject gameFinishText;
    bool gameFinish;

    /// <summary>
    /// Number of completed deal rounds, compared with gameSet to end dealing.
    /// </summary>
    int gameSetCount;

    //게임승리
    bool playerWin = true;
    /// <summary>
    /// Seconds accumulated by Update while the game is running; GameResult truncates it to whole
    /// seconds.
    /// </summary>
    float playtime;

    new AudioSource audio;

    /// <summary>
    /// The order matters: InitCardSet must allocate the arrays before the shuffle and the deal use
    /// them.
    /// </summary>
    private void Start()
    {
        InitCardSet();

        BlendGameCard();

        // A coroutine started this way runs up to its first yield right away, so the first round
        // is already dealt when the counter texts below are set, and each hand shows 1.
        StartCoroutine("InitGameSet");

        playerCardText.text = playerCardCount + LocaleXML.GetLocaleParams(302, PlayerPrefs.GetInt("Language"));
        enemyCardText_1.text = enemyCardCount_1 + LocaleXML.GetLocaleParams(302, PlayerPrefs.GetInt("Language"));
        enemyCardText_2.text = enemyCardCount_2 + LocaleXML.GetLocaleParams(302, PlayerPrefs.GetInt("Language"));
        enemyCardText_3.text = enemyCardCount_3 + LocaleXML.GetLocaleParams(302, PlayerPrefs.GetInt("Language"));

        audio = this.gameObject.GetComponent<AudioSource>();

    }

    /// <summary>
    /// Once the game is finished, this keeps stopping the opponent timers each frame and freezes
    /// both the guide timer and the playtime.
    /// </summary>
    private void Update()
    {
        if (gameFinish)
        {
            // Stopping by name only affects coroutines started by name, which is why every start
            // in this class passes the method name as a string.
            StopCoroutine("CheckEnemyCard_1");
            StopCoroutine("CheckEnemyCard_2");
            StopCoroutine("CheckEnemyCard_3");
            return;
        }

        TouchGuide();

        playtime += Time.deltaTime;
    }

    /// <summary>
    /// num is the symbol slot the player touched on their top card. The touch counts only if that
    /// symbol appears somewhere on the centre card; otherwise a penalty locks input briefly.
    /// </summary>
    public override void TouchToCheck(int num)
    {
        if (!touchCheckOn || gameFinish)
        {
            return;
        }

        #region 카드 비교
        // This checks the touched symbol against each centre symbol in turn; a match returns
        // early, so the penalty branch is reached only after the last slot fails.
        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            if (playerCardInfo[playerCardCount, num] == gameCardInfo[i])
            {
                // The played card and then each of its symbols take new, higher sorting orders, so
                // it is drawn on top of the centre pile during its animation.
                curPlayerCard[playerCardCount].GetComponent<SpriteRenderer>().sortingOrder = orderLayer += 1;

                for (int j = 0; j < gameCard.GetLength(1); j++)
                {
                    curPlayerCard[playerCardCount].transform.GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = orderLayer += 1;
                    // The played card's symbols become the centre card's. This overwrite happens
                    // inside the outer loop, but it is safe because the method returns before the
                    // outer loop continues.
                    gameCardInfo[j] = playerCardInfo[playerCardCount, j];
                }

                curPlayerCard[playerCardCount].GetComponent<Animator>().SetBool("PlayerCardGotoGameCard", true);

                // The card just played is no longer counted, so the text shows the cards left; for
                // example, with top index 3 (four cards), it becomes 2 and the text shows 3.
                --playerCardCount;
                playerCardText.text = (playerCardCount + 1) + LocaleXML.GetLocaleParams(302, PlayerPrefs.GetInt("Language"));
                gameCardCount++;

                // An index below zero means the player played their last card. Input and the
                // centre card are shut off at once, and the result scene follows after three
                // seconds.
                if (playerCardCount < 0)
                {
                    Invoke("GameResult", 3f);
                    gameFinishText.SetActive(true);
                    gameFinish = true;
                    gameCardObj.SetActive(false);
                    return;
                }

                // The symbol animators now point at the new top card, so later penalties animate
                // the card the player is looking at.
                for (int k = 0; k < gameCard.GetLength(1); k++)
                {
                    anim[k] = curPlayerCard[playerCardCount].transform.GetChild(k).GetComponent<Animator>();
                }

                StartCoroutine("TouchEffect", num);

                // Restarting each opponent timer gives every opponent a new random delay counted
                // from this play.
                StopCoroutine("CheckEnemyCard_1");
                StartCoroutine("CheckEnemyCard_1");
                StopCoroutine("CheckEnemyCard_2");
                StartCoroutine("CheckEnemyCard_2");
                StopCoroutine("CheckEnemyCard_3");
                StartCoroutine("CheckEnemyCard_3");

                touchGuideTimeCheck = 0;

                audio.Play();

                return;
            }

            // This is reached only when no centre symbol matched the touched one.
            if (i == gameCard.GetLength(1) - 1)
            {
                StartCoroutine("TouchPenalty", num);
            }
        }
        #endregion
    }

    /// <summary>
    /// This puts deck row num in the centre by copying its symbol ids into gameCardInfo and showing
    /// their sprites on the centre object's children.
    /// </summary>
    public void SetGameCard(int num)
    {
        if (gameFinish)
        {
            return;
        }

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            gameCardObj.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = cardSprite[gameCard[num, i]];
            gameCardInfo[i] = gameCard[num, i];
        }
    }

    /// <summary>
    /// This deals deck row num onto the player's hand at slot playerCardCount. It spawns the card
    /// at the centre position, where its animation starts, and copies its symbols into
    /// playerCardInfo.
    /// </summary>
    public override void SetPlayerCard(int num)
    {
        if (gameFinish)
        {
            return;
        }

        // The text is set before the increment, so it already counts the card being dealt.
        playerCardText.text = (playerCardCount + 1) + LocaleXML.GetLocaleParams(302, PlayerPrefs.GetInt("Language"));

        curPlayerCard[playerCardCount] = Instantiate(cardObj, gameCardObj.transform.position, Quaternion.identity);
        curPlayerCard[playerCardCount].name = "PlayerCard" + playerCardCount;
        curPlayerCard[playerCardCount].GetComponent<SpriteRenderer>().sortingOrder = orderLayer += 1;

        curPlayerCard[playerCardCount].GetComponent<Animator>().SetBool("PlayerCard", true);

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            playerCardInfo[playerCardCount, i] = gameCard[num, i];
            curPlayerCard[playerCardCount].transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = cardSprite[playerCardInfo[playerCardCount, i]];
            curPlayerCard[playerCardCount].transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = orderLayer += 1;
            // Each dealt card overwrites the animators, so after dealing they belong to the last
            // card dealt, which is the top card.
            anim[i] = curPlayerCard[playerCardCount].transform.GetChild(i).GetComponent<Animator>();


        }

        // After the last deal the counter would equal the hand size; stepping back leaves it on
        // the top card. On Easy, five deals give 1, 2, 3, 4, then 5, which is clamped to 4.
        ++playerCardCount;

        if (playerCardCount >= cardCountLimit)
        {
            playerCardCount--;
        }
    }

    /// <summary>
    /// Same dealing steps as SetPlayerCard, for opponent 1's hand and its own animator flag.
    /// </summary>
    public void SetEnemyCard_1(int num)
    {
        if (gameFinish)
        {
            return;
        }

        enemyCardText_1.text = (enemyCardCount_1 + 1) + LocaleXML.GetLocaleParams(302, PlayerPrefs.GetInt("Language"));

        curEnemyCard_1[enemyCardCount_1] = Instantiate(cardObj, gameCardObj.transform.position, Quaternion.identity);
        curEnemyCard_1[enemyCardCount_1].name = "EnemyCard1" + enemyCardCount_1;
        curEnemyCard_1[enemyCardCount_1].GetComponent<SpriteRenderer>().sortingOrder = orderLayer += 1;
        curEnemyCard_1[enemyCardCount_1].GetComponent<Animator>().SetBool("ServivalEnemyCardAni_1", true);

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            enemyCardInfo_1[enemyCardCount_1, i] = gameCard[num, i];
            curEnemyCard_1[enemyCardCount_1].transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = cardSprite[enemyCardInfo_1[enemyCardCount_1, i]];
            curEnemyCard_1[enemyCardCount_1].transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = orderLayer += 1;
        }

        ++enemyCardCount_1;

        if (enemyCardCount_1 >= cardCountLimit)
        {
            enemyCardCount_1--;
        }
    }

    /// <summary>
    /// Same dealing steps as SetPlayerCard, for opponent 2's hand.
    /// </summary>
    public void SetEnemyCard_2(int num)
    {
        if (gameFinish)
        {
            return;
        }

        enemyCardText_2.text = (enemyCardCount_2 + 1) + LocaleXML.GetLocaleParams(302, PlayerPrefs.GetInt("Language"));

        curEnemyCard_2[enemyCardCount_2] = Instantiate(cardObj, gameCardObj.transform.position, Quaternion.identity);
        curEnemyCard_2[enemyCardCount_2].name = "EnemyCard2" + enemyCardCount_2;
        curEnemyCard_2[enemyCardCount_2].GetComponent<SpriteRenderer>().sortingOrder = orderLayer += 1;
        curEnemyCard_2[enemyCardCount_2].GetComponent<Animator>().SetBool("ServivalEnemyCardAni_2", true);

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            enemyCardInfo_2[enemyCardCount_2, i] = gameCard[num, i];
            curEnemyCard_2[enemyCardCount_2].transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = cardSprite[enemyCardInfo_2[enemyCardCount_2, i]];
            curEnemyCard_2[enemyCardCount_2].transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = orderLayer += 1;
        }

        ++enemyCardCount_2;

        if (enemyCardCount_2 >= cardCountLimit)
        {
            enemyCardCount_2--;
        }
    }

    /// <summary>
    /// Same dealing steps as SetPlayerCard, for opponent 3's hand.
    /// </summary>
    public void SetEnemyCard_3(int num)
    {
        if (gameFinish)
        {
            return;
        }

        enemyCardText_3.text = (enemyCardCount_3 + 1) + LocaleXML.GetLocaleParams(302, PlayerPrefs.GetInt("Language"));

        curEnemyCard_3[enemyCardCount_3] = Instantiate(cardObj, gameCardObj.transform.position, Quaternion.identity);
        curEnemyCard_3[enemyCardCount_3].name = "EnemyCard3" + enemyCardCount_3;
        curEnemyCard_3[enemyCardCount_3].GetComponent<SpriteRenderer>().sortingOrder = orderLayer += 1;
        curEnemyCard_3[enemyCardCount_3].GetComponent<Animator>().SetBool("ServivalEnemyCardAni_3", true);

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            enemyCardInfo_3[enemyCardCount_3, i] = gameCard[num, i];
            curEnemyCard_3[enemyCardCount_3].transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = cardSprite[enemyCardInfo_3[enemyCardCount_3, i]];
            curEnemyCard_3[enemyCardCount_3].transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = orderLayer += 1;
        }

        ++enemyCardCount_3;

        if (enemyCardCount_3 >= cardCountLimit)
        {
            enemyCardCount_3--;
        }
    }

    /// <summary>
    /// This shuffles the deck by swapping 100 random pairs of whole rows, so each card keeps its
    /// symbols and only the card order changes; a pair with a equal to b leaves the deck as it was.
    /// </summary>
    public override void BlendGameCard()
    {
        int a;
        int b = 0;
        int temp;

        for (int k = 0; k < 100; k++)
        {
            // Both row picks cover every card, because the integer Random.Range excludes its upper
            // bound, GetLength(0).
            a = Random.Range(0, gameCard.GetLength(0));
            b = Random.Range(0, gameCard.GetLength(0));

            for (int i = 0; i < gameCard.GetLength(1); i++)
            {
                /// 참조
                /// https://docs.microsoft.com/ko-kr/dotnet/csharp/language-reference/language-specification/arrays
                temp = gameCard[a, i];
                gameCard[a, i] = gameCard[b, i];
                gameCard[b, i] = temp;
            }
        }
    }

    /// <summary>
    /// Opponent 1's turn timer: after a random delay it plays that opponent's top card without any
    /// matching, then restarts all three timers so the others' delays count from this play.
    /// </summary>
    public IEnumerator CheckEnemyCard_1()
    {
        int time = Random.Range(comMinTime, comMaxTime);

        yield return new WaitForSeconds(time);

        // The pre-decrement lets exactly as many plays through as the hand size. From 5, the
        // checks see 4, 3, 2, 1 and 0. After that the result is negative, nothing is played and
        // this timer is not restarted, although other plays can still restart it.
        if (--enemyCardCheck_1 >= 0)
        {
            GetEnemyCard_1();
            touchGuideTimeCheck = 0;

            // This starts again without a stop, because this run is already at its end.
            StartCoroutine("CheckEnemyCard_1");

            StopCoroutine("CheckEnemyCard_2");
            StartCoroutine("CheckEnemyCard_2");

            StopCoroutine("CheckEnemyCard_3");
            StartCoroutine("CheckEnemyCard_3");

            audio.Play();
        }
    }
    /// <summary>
    /// Opponent 2's timer; same rules as CheckEnemyCard_1.
    /// </summary>
    public IEnumerator CheckEnemyCard_2()
    {
        int time = Random.Range(comMinTime, comMaxTime);

        yield return new WaitForSeconds(time);

        if (--enemyCardCheck_2 >= 0)
        {
            GetEnemyCard_2();
            touchGuideTimeCheck = 0;

            StartCoroutine("CheckEnemyCard_2");

            StopCoroutine("CheckEnemyCard_1");
            StartCoroutine("CheckEnemyCard_1");

            StopCoroutine("CheckEnemyCard_3");
            StartCoroutine("CheckEnemyCard_3");

            audio.Play();
        }
    }
    /// <summary>
    /// Opponent 3's timer; same rules as CheckEnemyCard_1.
    /// </summary>
    public IEnumerator CheckEnemyCard_3()
    {
        int time = Random.Range(comMinTime, comMaxTime);

        yield return new WaitForSeconds(time);

        if (--enemyCardCheck_3 >= 0)
        {
            GetEnemyCard_3();
            touchGuideTimeCheck = 0;

            StartCoroutine("CheckEnemyCard_3");

            StopCoroutine("CheckEnemyCard_1");
            StartCoroutine("CheckEnemyCard_1");

            StopCoroutine("CheckEnemyCard_2");
            StartCoroutine("CheckEnemyCard_2");

            audio.Play();
        }
    }

    /// <summary>
    /// This plays opponent 1's top card onto the centre: it raises the card's sorting order, copies
    /// its symbols into gameCardInfo and starts its move animation. CheckEnemyCard_1 must guard the
    /// call, because the count can reach -1.
    /// </summary>
    public void GetEnemyCard_1()
    {
        curEnemyCard_1[enemyCardCount_1].GetComponent<SpriteRenderer>().sortingOrder = orderLayer += 1;

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            curEnemyCard_1[enemyCardCount_1].transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = orderLayer += 1;
            gameCardInfo[i] = enemyCardInfo_1[enemyCardCount_1, i];
        }

        curEnemyCard_1[enemyCardCount_1].GetComponent<Animator>().SetBool("ServivalEnemyGotoGameCardAni_1", true);

        // The count stays one below enemyCardCheck_1 after each play, which is why the check's
        // guard keeps this index at zero or above.
        --enemyCardCount_1;

        enemyCardText_1.text = (enemyCardCount_1 + 1) + LocaleXML.GetLocaleParams(302, PlayerPrefs.GetInt("Language"));
        gameCardCount++;
    }

    /// <summary>
    /// Same as GetEnemyCard_1, for opponent 2.
    /// </summary>
    public void GetEnemyCard_2()
    {
        curEnemyCard_2[enemyCardCount_2].GetComponent<SpriteRenderer>().sortingOrder = orderLayer += 1;

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            curEnemyCard_2[enemyCardCount_2].transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = orderLayer += 1;
            gameCardInfo[i] = enemyCardInfo_2[enemyCardCount_2, i];
        }

        curEnemyCard_2[enemyCardCount_2].GetComponent<Animator>().SetBool("ServivalEnemyGotoGameCardAni_2", true);

        --enemyCardCount_2;

        enemyCardText_2.text = (enemyCardCount_2 + 1) + LocaleXML.GetLocaleParams(302, PlayerPrefs.GetInt("Language"));
        gameCardCount++;
    }

    /// <summary>
    /// Same as GetEnemyCard_1, for opponent 3.
    /// </summary>
    public void GetEnemyCard_3()
    {
        curEnemyCard_3[enemyCardCount_3].GetComponent<SpriteRenderer>().sortingOrder = orderLayer += 1;

        for (int i = 0; i < gameCard.GetLength(1); i++)
        {
            curEnemyCard_3[enemyCardCount_3].transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = orderLayer += 1;
            gameCardInfo[i] = enemyCardInfo_3[enemyCardCount_3, i];
        }

        curEnemyCard_3[enemyCardCount_3].GetComponent<Animator>().SetBool("ServivalEnemyGotoGameCardAni_3", true);

        --enemyCardCount_3;

        enemyCardText_3.text = (enemyCardCount_3 + 1) + LocaleXML.GetLocaleParams(302, PlayerPrefs.GetInt("Language"));
        gameCardCount++;
    }
    /// <summary>
    /// This blocks further touches for one second and shows the touch effect on the card just
    /// played, placed at the symbol that was touched.
    /// </summary>
    public IEnumerator TouchEffect(int num)
    {
        touchCheckOn = false;
        // TouchToCheck has already decremented the counter, so the card just played sits one index
        // above the current top.
        GameObject effect = Instantiate(touchEffect, curPlayerCard[playerCardCount + 1].transform.position, Quaternion.identity);
        effect.transform.parent = curPlayerCard[playerCardCount + 1].transform;
        effect.transform.position = curPlayerCard[playerCardCount + 1].transform.GetChild(num).transform.position;
        yield return new WaitForSeconds(1f);
        touchCheckOn = true;
    }
    /// <summary>
    /// A wrong touch locks input for one second while the touched symbol on the top card plays its
    /// "Touch" animation, which is then reset.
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
    /// This sizes every array and counter for the selected level; any other level value leaves them
    /// unallocated.
    /// </summary>
    public override void InitCardSet()
    {
        // 게임설정 초기화
        switch (level)
        {
            case GameLevel.Hard:
                {
                    // gameCardCount is lowered by one per dealt card and raised by one per play;
                    // it is not read elsewhere in this class.
                    gameCardCount = 57;                          //총카드 수
                    curPlayerCard = new GameObject[14];
                    curEnemyCard_1 = new GameObject[14];
                    curEnemyCard_2 = new GameObject[14];
                    curEnemyCard_3 = new GameObject[14];

                    // The number of deal rounds. Dealing uses four cards per round plus one centre
                    // card, so the deck needs at least 4 × 14 + 1 = 57 rows here.
                    gameSet = 14;                            //하나의 덱에 들어갈 세트 수
                    cardCountLimit = 14;

                    // Each opponent starts with as many allowed plays as cards in hand.
                    enemyCardCheck_1 = 14;
                    enemyCardCheck_2 = 14;
                    enemyCardCheck_3 = 14;

                    // Eight symbols per card on Hard; the deck's column count must match.
                    gameCardInfo = new int[8];
                    playerCardInfo = new int[14, 8];
                    enemyCardInfo_1 = new int[14, 8];
                    enemyCardInfo_2 = new int[14, 8];
                    enemyCardInfo_3 = new int[14, 8];

                    break;
                }
            case GameLevel.Normal:
                {
                    gameCardCount = 31;
                    curPlayerCard = new GameObject[7];
                    curEnemyCard_1 = new GameObject[7];
                    curEnemyCard_2 = new GameObject[7];
                    curEnemyCard_3 = new GameObject[7];

                    gameSet = 7;
                    cardCountLimit = 7;

                    enemyCardCheck_1 = 7;
                    enemyCardCheck_2 = 7;
                    enemyCardCheck_3 = 7;

                    gameCardInfo = new int[6];
                    playerCardInfo = new int[7, 6];
                    enemyCardInfo_1 = new int[7, 6];
                    enemyCardInfo_2 = new int[7, 6];
                    enemyCardInfo_3 = new int[7, 6];

                    break;
                }
            case GameLevel.Easy:
                {
                    gameCardCount = 21;
                    curPlayerCard = new GameObject[5];
                    curEnemyCard_1 = new GameObject[5];
                    curEnemyCard_2 = new GameObject[5];
                    curEnemyCard_3 = new GameObject[5];

                    gameSet = 5;
                    cardCountLimit = 5;

                    enemyCardCheck_1 = 5;
                    enemyCardCheck_2 = 5;
                    enemyCardCheck_3 = 5;

                    gameCardInfo = new int[5];
                    playerCardInfo = new int[5, 5];
                    enemyCardInfo_1 = new int[5, 5];
                    enemyCardInfo_2 = new int[5, 5];
                    enemyCardInfo_3 = new int[5, 5];

                    break;
                }

        }
    }

    
    /// <summary>
    /// The player's place is computed as 1 plus the number of opponents whose play allowance
    /// reached zero; only first place counts as a win. The results are stored under keys chosen by
    /// the current scene name, and then the win or lose scene is loaded.
    /// </summary>
    private void GameResult()
    {
        // This is added to the stored first-place total, so each win raises that total by one.
        int _win = 1;
        int _curWin = 1;
        int _playtime = (int)playtime;

        // Zero or less means opponent 1 emptied its hand before the game ended.
        if (enemyCardCheck_1 <= 0)
        {
            _curWin++;
            playerWin = false;
        }
        if (enemyCardCheck_2 <= 0)
        {
            _curWin++;
            playerWin = false;
        }
        if (enemyCardCheck_3 <= 0)
        {
            _curWin++;
            playerWin = false;
        }



        // For example, if opponent 2 had finished, the place would be 2, playerWin false, and this
        // branch skipped.
        if (playerWin) //승리
        {
            switch (SelectGameLevel.curSceneName)//최대값은 승리시에만 저장 //현재값은 무조건 저장
            {
                case "ServivalMode_Easy":
                    {
                        // The stored count of first-place wins grows only in this branch.
                        _win += PlayerPrefs.GetInt("ServivalMode_Easy_MaxFirstWin");
                        PlayerPrefs.SetInt("ServivalMode_Easy_MaxFirstWin", _win);

                        PlayerPrefs.SetInt("ServivalMode_Easy_CurWin", _curWin);

                        playtime += PlayerPrefs.GetInt("ServivalMode_Easy_TotalPlaytime");
                        // This adds this game's seconds to the stored total; for example, 42.7 s
                        // of play and a stored 100 give a total of 142.
                        PlayerPrefs.SetInt("ServivalMode_Easy_TotalPlaytime", (int)playtime);

                        PlayerPrefs.SetInt("CurrentPlayTime", _playtime);

                        // The fastest time is replaced when the key is missing (GetInt then
                        // returns 0) or when this game was quicker.
                        if (PlayerPrefs.GetInt("ServivalMode_Easy_FastPlaytime") > _playtime || !PlayerPrefs.HasKey("ServivalMode_Easy_FastPlaytime"))
                        {
                            PlayerPrefs.SetInt("ServivalMode_Easy_FastPlaytime", _playtime);
                        }
                        break;
                    }
                case "ServivalMode_Normal":
                    {
                        _win += PlayerPrefs.GetInt("ServivalMode_Normal_MaxFirstWin");
                        PlayerPrefs.SetInt("ServivalMode_Normal_MaxFirstWin", _win);

                        PlayerPrefs.SetInt("ServivalMode_Normal_CurWin", _curWin);

                        playtime += PlayerPrefs.GetInt("ServivalMode_Normal_TotalPlaytime");
                        PlayerPrefs.SetInt("ServivalMode_Normal_TotalPlaytime", (int)playtime);

                        PlayerPrefs.SetInt("CurrentPlayTime", _playtime);

                        if (PlayerPrefs.GetInt("ServivalMode_Normal_FastPlaytime") > _playtime || !PlayerPrefs.HasKey("ServivalMode_Normal_FastPlaytime"))
                        {
                            PlayerPrefs.SetInt("ServivalMode_Normal_FastPlaytime", _playtime);
                        }

                        break;
                    }
                case "ServivalMode_Hard":
                    {
                        _win += PlayerPrefs.GetInt("ServivalMode_Hard_MaxFirstWin");
                        PlayerPrefs.SetInt("ServivalMode_Hard_MaxFirstWin", _win);

                        PlayerPrefs.SetInt("ServivalMode_Hard_CurWin", _curWin);

                        playtime += PlayerPrefs.GetInt("ServivalMode_Hard_TotalPlaytime");
                        PlayerPrefs.SetInt("ServivalMode_Hard_TotalPlaytime", (int)playtime);

                        PlayerPrefs.SetInt("CurrentPlayTime", _playtime);

                        if (PlayerPrefs.GetInt("ServivalMode_Hard_FastPlaytime") > _playtime || !PlayerPrefs.HasKey("ServivalMode_Hard_FastPlaytime"))
                        {
                            PlayerPrefs.SetInt("ServivalMode_Hard_FastPlaytime", _playtime);
                        }

                        break;
                    }
            }

            // This loads even when no scene name matched, in which case nothing was saved.
            SceneManager.LoadScene("GameWin");
        }
        else//패배
        {
            // A loss records the place, the totals and the fastest time, but not the first-place
            // count.
            switch (SelectGameLevel.curSceneName)
            {
                case "ServivalMode_Easy":
                    {
                        PlayerPrefs.SetInt("ServivalMode_Easy_CurWin", _curWin);

                        PlayerPrefs.SetInt("CurrentPlayTime", _playtime);

                        playtime += PlayerPrefs.GetInt("ServivalMode_Easy_TotalPlaytime");
                        PlayerPrefs.SetInt("ServivalMode_Easy_TotalPlaytime", (int)playtime);

                        PlayerPrefs.SetInt("CurrentPlayTime", _playtime);

                        if (PlayerPrefs.GetInt("ServivalMode_Easy_FastPlaytime") > _playtime || !PlayerPrefs.HasKey("ServivalMode_Easy_FastPlaytime"))
                        {
                            PlayerPrefs.SetInt("ServivalMode_Easy_FastPlaytime", _playtime);
                        }
                        break;
                    }
                case "ServivalMode_Normal":
                    {
                        PlayerPrefs.SetInt("ServivalMode_Normal_CurWin", _curWin);

                        PlayerPrefs.SetInt("CurrentPlayTime", _playtime);

                        playtime += PlayerPrefs.GetInt("ServivalMode_Normal_TotalPlaytime");
                        PlayerPrefs.SetInt("ServivalMode_Normal_TotalPlaytime", (int)playtime);

                        PlayerPrefs.SetInt("CurrentPlayTime", _playtime);

                        if (PlayerPrefs.GetInt("ServivalMode_Normal_FastPlaytime") > _playtime || !PlayerPrefs.HasKey("ServivalMode_Normal_FastPlaytime"))
                        {
                            PlayerPrefs.SetInt("ServivalMode_Normal_FastPlaytime", _playtime);
                        }
                        break;
                    }
                case "ServivalMode_Hard":
                    {
                        PlayerPrefs.SetInt("ServivalMode_Hard_CurWin", _curWin);

                        PlayerPrefs.SetInt("CurrentPlayTime", _playtime);

                        playtime += PlayerPrefs.GetInt("ServivalMode_Hard_TotalPlaytime");
                        PlayerPrefs.SetInt("ServivalMode_Hard_TotalPlaytime", (int)playtime);

                        PlayerPrefs.SetInt("CurrentPlayTime", _playtime);

                        if (PlayerPrefs.GetInt("ServivalMode_Hard_FastPlaytime") > _playtime || !PlayerPrefs.HasKey("ServivalMode_Hard_FastPlaytime"))
                        {
                            PlayerPrefs.SetInt("ServivalMode_Hard_FastPlaytime", _playtime);
                        }

                        break;
                    }
            }

            // The lose scene loads after the stats above are written.
            SceneManager.LoadScene("GameLose");
            }
    }

    /// <summary>
    /// This deals one round (player, then opponents 1 to 3, taking consecutive deck rows) every
    /// half second, restarting itself until gameSet rounds are done. It then deals the centre card
    /// and starts play.
    /// </summary>
    public IEnumerator InitGameSet()
    {
        // The pre-increment hands out rows 0, 1, 2, 3 in the first round, 4 to 7 in the next, and
        // so on.
        SetPlayerCard(++curGameCard);
        gameCardCount--;
        SetEnemyCard_1(++curGameCard);
        gameCardCount--;
        SetEnemyCard_2(++curGameCard);
        gameCardCount--;
        SetEnemyCard_3(++curGameCard);
        gameCardCount--;

        yield return new WaitForSeconds(0.5f);

        gameSetCount++;

        // For example, on Easy, after the fifth round rows 0 to 19 are dealt and row 20 becomes
        // the centre card.
        if (gameSetCount == gameSet)
        {
            SetGameCard(++curGameCard);
            // Touch input and the guide stay off until every hand is full.
            touchCheckOn = true;
            touchGuide = true;

            StartCoroutine("CheckEnemyCard_1");
            StartCoroutine("CheckEnemyCard_2");
            StartCoroutine("CheckEnemyCard_3");

            StopCoroutine("InitGameSet");
        }
        else
        {
            StartCoroutine("InitGameSet");
        }
    }

    /// <summary>
    /// Once no card has been played for touchGuideTime seconds, this shows guideEffect on a symbol
    /// of the player's top card that also appears on the centre card; before that, it keeps the
    /// effect hidden.
    /// </summary>
    public void TouchGuide()
    {
        if (!touchGuide)
            return;

        touchGuideTimeCheck += Time.deltaTime;

        if (touchGuideTimeCheck >= touchGuideTime)
        {
            for (int i = 0; i < gameCard.GetLength(1); i++)
            {
                for (int j = 0; j < gameCard.GetLength(1); j++)
                {
                    // The break ends only the inner search, so the outer loop keeps going and the
                    // effect is left on the last matching slot found.
                    if (playerCardInfo[playerCardCount, i] == gameCardInfo[j])
                    {
                        guideEffect.SetActive(true);
                        guideEffect.transform.parent = curPlayerCard[playerCardCount].transform;
                        guideEffect.transform.position = curPlayerCard[playerCardCount].transform.GetChild(i).transform.position;
                        break;
                    }
                }
            }
        }
        else
        {
            // Any play resets the timer, so the hint disappears as soon as someone plays.
            guideEffect.SetActive(false);
        }
    }
}
