/*
 * Holds one difficulty level's card table, the two hands and the sprites used to draw cards. Awake
 * picks a fixed table by level, where each row is one card's combination of numbers. It then sizes
 * playerCard and enemyCard to that row width and loads the sprites from Resources. The empty
 * virtual methods are hooks for derived classes that work on the protected arrays; the base
 * versions do nothing, so calling them on Card itself has no effect.
 */
using UnityEngine;

/// <summary>
/// カードの組み合わせとスプライトを管理する
/// </summary>
public class Card : MonoBehaviour
{
    /// <summary>
    /// Because level is read here, it must be set in the Inspector or before this component awakes.
    /// After the switch, the loop fills all 63 sprite slots from the Resources paths Character/0
    /// through Character/62, and Resources.Load leaves a slot null when no file exists at that
    /// path.
    /// </summary>
    void Awake()
    {
        switch (level)
        {
            case GameLevel.Hard:
                // Hard uses 57 rows of 8 numbers, with values from 1 to 57.
                gameCard = new int[57, 8]  //ゲーム上の8つにあるカードをそれぞれ格納
                {
                    { 1, 2, 3, 4, 5, 6, 7, 8}, { 9, 1, 10, 11, 12, 13, 14, 15},
                    { 17, 16, 1, 18, 19, 20, 21, 22}, { 25, 23, 24, 1, 26, 27, 28, 29},
                    { 33, 30, 31, 32, 1, 34, 35, 36}, { 41, 37, 38, 39, 40, 1, 42, 43},
                    { 49, 44, 45, 46, 47, 48, 1, 50}, { 57, 51, 52, 53, 54, 55, 56, 1},
                    { 2, 16, 9, 23, 30, 37, 44, 51}, { 17, 2, 10, 24, 31, 38, 45, 52},
                    { 18, 11, 2, 25, 32, 39, 46, 53}, { 26, 12, 19, 2, 33, 40, 47, 54},
                    { 34, 13, 20, 27, 2, 41, 48, 55}, { 42, 14, 21, 28, 35, 2, 49, 56},
                    { 50, 29, 22, 15, 36, 43, 2, 57}, { 3, 25, 17, 9, 33, 41, 49, 57},
                    { 26, 3, 18, 10, 34, 42, 50, 51}, { 19, 27, 3, 11, 35, 43, 44, 52},
                    { 28, 20, 12, 3, 36, 37, 45, 53}, { 30, 21, 13, 29, 3, 38, 46, 54},
                    { 39, 23, 22, 14, 31, 3, 47, 55}, { 48, 32, 16, 24, 15, 40, 3, 56},
                    { 4, 36, 18, 27, 9, 38, 47, 56}, { 30, 4, 19, 28, 10, 39, 48, 57},
                    { 20, 31, 4, 29, 11, 40, 49, 51}, { 23, 32, 21, 4, 12, 41, 50, 52},
                    { 33, 24, 22, 13, 4, 42, 44, 53}, { 43, 34, 16, 25, 14, 4, 45, 54},
                    { 46, 17, 15, 26, 35, 37, 4, 55}, { 5, 42, 19, 29, 32, 9, 45, 55},
                    { 43, 5, 20, 23, 33, 10, 46, 56}, { 21, 37, 5, 24, 34, 11, 47, 57},
                    { 25, 38, 22, 5, 35, 12, 48, 51}, { 36, 5, 16, 26, 13, 39, 49, 52},
                    { 40, 50, 17, 27, 30, 5, 14, 53}, { 44, 41, 18, 28, 31, 15, 5, 54},
                    { 6, 50, 20, 24, 35, 39, 9, 54}, { 44, 6, 21, 25, 36, 40, 10, 55},
                    { 22, 45, 6, 26, 30, 41, 11, 56}, { 27, 46, 16, 6, 31, 42, 12, 57},
                    { 32, 43, 17, 28, 6, 13, 47, 51}, { 37, 52, 18, 29, 33, 6, 48, 14},
                    { 49, 6, 19, 23, 34, 38, 15, 53}, { 7, 53, 21, 26, 31, 43, 48, 9},
                    { 54, 7, 22, 27, 32, 37, 49, 10}, { 16, 55, 7, 28, 33, 38, 50, 11},
                    { 29, 56, 17, 7, 34, 39, 44, 12}, { 35, 45, 18, 23, 7, 40, 13, 57},
                    { 41, 46, 19, 24, 36, 14, 7, 51}, { 47, 52, 20, 25, 30, 42, 7, 15},
                    { 8, 9, 22, 28, 34, 40, 46, 52}, { 10, 8, 16, 29, 35, 41, 47, 53},
                    { 11, 17, 8, 23, 36, 42, 48, 54}, { 12, 24, 18, 8, 30, 43, 49, 55},
                    { 31, 56, 19, 25, 8, 37, 50, 13}, { 38, 20, 14, 26, 32, 8, 44, 57},
                    { 45, 15, 21, 27, 33, 39, 8, 51}
                };
                // Each hand holds one card's worth of numbers, so its length must equal the
                // table's row width: 8 here, 6 for Normal and 5 for Easy.
                playerCard = new int[8];  //プレイヤーのカードの収納場所を8つ作る
                enemyCard = new int[8];
                break;

            case GameLevel.Normal:
                // Normal uses 31 rows of 6 numbers, with values from 1 to 31.
                gameCard = new int[31, 6]
                {
                    { 1, 2, 3, 4, 5, 6}, { 7, 1, 8, 9, 10, 11},
                    { 13, 12, 1, 14, 15, 16}, { 19, 17, 18, 1, 20, 21},
                    { 25, 22, 23, 24, 1, 26}, { 31, 27, 28, 29, 30, 1},
                    { 12, 7, 2, 17, 22, 27}, { 8, 2, 13, 18, 23, 28},
                    { 14, 9, 2, 19, 24, 29}, { 20, 10, 15, 2, 25, 30},
                    { 26, 11, 16, 21, 2, 31}, { 13, 7, 3, 19, 25, 31},
                    { 14, 8, 20, 3, 26, 27}, { 9, 3, 15, 21, 22, 28},
                    { 23, 10, 16, 17, 3, 29}, { 30, 11, 12, 18, 24, 3},
                    { 7, 4, 14, 21, 23, 30}, { 15, 8, 4, 17, 24, 31},
                    { 18, 9, 16, 4, 25, 27}, { 26, 10, 12, 19, 4, 28},
                    { 29, 11, 13, 20, 22, 4}, { 5, 7, 15, 18, 26, 29},
                    { 8, 5, 16, 19, 22, 30}, { 12, 9, 5, 20, 23, 31},
                    { 21, 10, 13, 5, 24, 27}, { 25, 11, 14, 17, 5, 28},
                    { 16, 7, 6, 20, 24, 28}, { 21, 8, 12, 6, 25, 29},
                    { 26, 9, 13, 17, 6, 30}, { 31, 10, 14, 18, 22, 6},
                    { 6, 11, 15, 19, 23, 27}
                };
                playerCard = new int[6];
                enemyCard = new int[6];
                break;

            case GameLevel.Easy:
                // Easy uses 21 rows of 5 numbers, with values from 1 to 21; the trailing comma
                // after the last row is legal C#.
                gameCard = new int[21, 5]
                {
                    { 1, 2, 3, 4, 5 }, { 2, 10, 6, 14, 18 }, { 3, 16, 11, 6, 19 },
                    { 4, 20, 12, 17, 6 }, { 6, 5, 13, 15, 21 }, { 1, 6, 7, 8, 9 },
                    { 2, 11, 7, 17, 21 }, { 3, 15, 10, 7, 20 }, { 4, 19, 13, 14, 7 },
                    { 5, 7, 12, 16, 18 }, { 1, 10, 11, 12, 13 }, { 2, 12, 8, 15, 19 },
                    { 3, 13, 18, 17, 8 }, { 4, 10, 21, 8, 16 }, { 5, 14, 11, 8, 20 },
                    { 1, 14, 15, 16, 17 }, { 2, 13, 9, 16, 20 }, { 3, 14, 12, 9, 21 },
                    { 4, 18, 11, 15, 9 }, { 5, 9, 10, 17, 19 }, { 1, 18, 19, 20, 21 },
                };

                playerCard = new int[5];
                enemyCard = new int[5];
                break;
        }

        //カードのスプライトを読み込む
        for (int i = 0; i < cardSprite.Length; i++)
        {
            //ロードするファイル指定
            cardSprite[i] = Resources.Load<Sprite>("Character/" + i);
        }
    }

    //virtualメソッド to override
    public virtual void InitCardSet()
    {
    }
    /// <summary>
    /// The parameterless and int overloads are separate virtual members, so a subclass must
    /// override each one it relies on.
    /// </summary>
    public virtual void SetGameCard()
    {
    }
    public virtual void SetGameCard(int num)
    {
    }
    public virtual void SetPlayerCard(int num)
    {
    }
    public virtual void SetEnemyCard(int num)
    {
    }
    public virtual void BlendGameCard()
    {
    }
    public virtual void TouchToCheck(int num)
    {
    }

    /// <summary>
    /// This is read only in Awake, so changing it later does not rebuild gameCard or resize the
    /// hands.
    /// </summary>
    public GameLevel level;

    //ゲーム上の全てのカードを格納するint型配列
    protected int[,] gameCard;

    //プレイヤーのカードを格納するint型配列
    protected int[] playerCard;

    //敵のカードを格納するint型配列
    protected int[] enemyCard;

    //カードのスプライトを格納するSprite型配列
    protected Sprite[] cardSprite = new Sprite[63];

    /// <summary>
    /// The declaration order gives Easy, Normal and Hard the values 0, 1 and 2, so an unset field
    /// defaults to Easy.
    /// </summary>
    public enum GameLevel
    {
        Easy, Normal, Hard
    }
}
