/*
 * Plays whole rounds of each game mode through the scene host, tapping the slot that matches the
 * centre card and moving simulated time on with Wait. Helpers read the symbol sprites from a
 * card's children to find the right slot. Each test then checks the on-screen texts, the scene it
 * reaches and the records saved in PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest
{
    // Title, the mode's select scene, Right to the level, Start: the game scene, as a player gets there.
    static void Play(string mode, string level = "Easy")
    {
        // With a language already saved, the title opens without its first-start options popup.
        PlayerPrefs.SetInt("Language", 2);
        Load("Title");
        Click(mode);
        Wait(2f);
        // Easy is the starting level, so Right is pressed once for Normal and twice for Hard.
        if (level != "Easy")
            Click("Right");
        if (level == "Hard")
            Click("Right");
        Click("Start");
        Wait(2f);
        // Game scenes are named mode_level, for example ClassicMode_Easy.
        Assert.Equal(mode + "_" + level, Host.sceneName);
    }

    // The sprites of a card's symbols, leaving out the effects placed on it.
    static string[] Symbols(GameObject card) => Enumerable.Range(0, card.transform.childCount).Select(card.transform.GetChild)
        .Where(child => child.gameObject.name.StartsWith("Symbol")).Select(symbol => symbol.GetComponent<SpriteRenderer>().sprite.name).ToArray();

    /// <summary>
    /// Several cards can share a name; the last root with that name is taken as the one in play.
    /// </summary>
    static GameObject Newest(string name) => Host.Roots.Last(g => g.name == name);

    // The slot of the player's card whose symbol the centre card shows too.
    static int Shared(GameObject centre, GameObject player) => System.Array.FindIndex(Symbols(player), Symbols(centre).Contains);

    /// <summary>
    /// Because any two cards share exactly one symbol, the index found here is the single slot that
    /// matches.
    /// </summary>
    static int RightSlot() => Shared(Find("GameCard"), Newest("PlayerCard"));

    /// <summary>
    /// Slot buttons are numbered by the index of the symbol on the card, Slot0 to Slot4 on Easy.
    /// </summary>
    static void Tap(int slot) => Click("Slot" + slot);

    [Fact]
    public void ClassicRoundEndsInAResultWithTheRecordsWritten()
    {
        Play("ClassicMode");
        // A right tap adds one to the player's count and takes one from the pile: 19 left becomes
        // 18, and a combo of 1 starts.
        Assert.Equal("19 cards left", Text("gameCardText"));
        Tap(RightSlot());
        Assert.Equal("2 cards won", Text("playerCardText"));
        Assert.Equal("18 cards left", Text("gameCardText"));
        Assert.Equal("1 COMBO", Find("ComboText").GetComponent<TMPro.TextMeshProUGUI>().text);

        // Six seconds give the computer time to take a card.
        Wait(6f);
        Assert.NotEqual("1 cards won", Text("enemyCardText"));
        // Capped at 40 rounds; the loop stops once the scene changes and taps only while a centre
        // card exists.
        for (int i = 0; i < 40 && Host.sceneName == "ClassicMode_Easy"; i++)
        {
            if (Find("GameCard") != null)
                Tap(RightSlot());
            Wait(1.1f);
        }
        Assert.Contains(Host.sceneName, new[] { "GameWin", "GameLose" });
        // Exactly one of the win and lose counters is written for this mode and level.
        Assert.Equal(1, PlayerPrefs.GetInt("ClassicMode_Easy_Win") + PlayerPrefs.GetInt("ClassicMode_Easy_Lose"));
        Assert.True(PlayerPrefs.HasKey("ClassicMode_Easy_FastPlaytime"));
        Assert.Equal("Classic Mode", Text("modeTitle"));
    }

    [Fact]
    public void ComboRoundEndsWhenNoHitComesInTime()
    {
        Play("ComboMode");
        // Three right taps, each a little over a second apart, build a combo of 3.
        for (int i = 0; i < 3; i++)
        {
            Tap(RightSlot());
            Wait(1.1f);
        }
        Assert.Equal("3 COMBO", Find("ComboText").GetComponent<TMPro.TextMeshProUGUI>().text);
        // With no further hit, the round is still running at 9.5 seconds and has ended in GameWin
        // by 13. The best combo is saved as 3 and shown in loseCount.
        Wait(9.5f);
        Assert.Equal("ComboMode_Easy", Host.sceneName);
        Wait(3.5f);
        Assert.Equal("GameWin", Host.sceneName);
        Assert.Equal(3, PlayerPrefs.GetInt("ComboMode_Easy_MaxCombo"));
        Assert.Equal("3", Text("loseCount"));
    }

    // The centre is the last card played onto it, or the first centre card before any play.
    static GameObject SurvivalCentre()
    {
        // A played card is recognised by a move-to-centre flag on its Animator, either the
        // player's flag or one of the three computer flags. Among several played cards, the one
        // with the highest sortingOrder is on top.
        GameObject[] played = Host.Roots.Where(g => g.GetComponent<Animator>() != null && new[] { "PlayerCardGotoGameCard",
            "ServivalEnemyGotoGameCardAni_1", "ServivalEnemyGotoGameCardAni_2", "ServivalEnemyGotoGameCardAni_3" }.Any(g.GetComponent<Animator>().GetBool)).ToArray();
        return played.Length == 0 ? Find("GameCard") : played.OrderBy(g => g.GetComponent<SpriteRenderer>().sortingOrder).Last();
    }

    [Fact]
    public void SurvivalPlayedCardsBecomeTheCentreUntilTheHandIsEmpty()
    {
        Play("ServivalMode");
        Wait(3f);
        // Each hand starts with five cards, named PlayerCard0 to PlayerCard4 and played here from
        // the highest number down.
        Assert.Equal("5 cards in hand", Text("playerCardText"));
        Tap(Shared(Find("GameCard"), Find("PlayerCard4")));
        Assert.Equal("4 cards in hand", Text("playerCardText"));
        Assert.Same(Find("PlayerCard4"), SurvivalCentre());
        Assert.Contains("[sound] card", Output.ToString());

        Wait(6f);
        // After six seconds, at least one of the three computer hands has become smaller.
        Assert.Contains(new[] { "enemyCardText_1", "enemyCardText_2", "enemyCardText_3" }, t => Text(t) != "5 cards in hand");
        // The rest of the hand is played against whatever card is now in the centre, stopping
        // early if the round ends.
        for (int card = 3; card >= 0 && Host.sceneName == "ServivalMode_Easy"; card--)
        {
            Tap(Shared(SurvivalCentre(), Find("PlayerCard" + card)));
            Assert.Equal(card + " cards in hand", Text("playerCardText"));
            Wait(1.1f);
        }
        Wait(3f);
        Assert.Contains(Host.sceneName, new[] { "GameWin", "GameLose" });
        // The saved place is checked to lie between 1 and 4, matching the four players.
        Assert.InRange(PlayerPrefs.GetInt("ServivalMode_Easy_CurWin"), 1, 4);
        Assert.True(PlayerPrefs.HasKey("ServivalMode_Easy_TotalPlaytime"));
    }

    [Fact]
    public void RaceCountsHitsAndTheComputersCardsAndMonstersAnswerWrongTaps()
    {
        Play("FirstMode");
        Tap(RightSlot());
        // In this mode a right tap is counted in enemyCardText, not in playerCardText.
        Assert.Equal("2장 획득", Text("enemyCardText"));
        Assert.Equal("18장 남음", Text("gameCardText"));

        Wait(1.1f);
        // The slot after the right one, wrapping from 4 to 0, so it is never the right slot.
        int wrong = (RightSlot() + 1) % 5;
        Tap(wrong);
        // The monster over the wrongly tapped slot answers with one of these lines.
        Assert.Contains(Text("Monster" + wrong), new[] { "Nope!", "Missed!", "Not me!", "Try again!", "Wrong one!", "Ha ha!", "Look closer!",
            "Too slow!", "Oops!", "Hey!", "Not this!", "Guess again!", "Ouch!", "No way!", "Almost!", "Wrong!", "Tickles!", "Over here?", "Nah!", "Careful!" });

        Wait(6f);
        Assert.NotEqual("1장 획득", Text("playerCardText"));
    }

    [Fact]
    public void RaceWonOnHardIsCountedUnderTheModesKeyAndLateTapsAreIgnored()
    {
        Play("FirstMode", "Hard");
        // At most 100 taps, stopping once no centre card is left.
        for (int i = 0; i < 100 && Find("GameCard") != null; i++)
        {
            Tap(RightSlot());
            Wait(1.1f);
        }
        // A tap after the deck has run out must not print an error.
        Tap(0);
        Assert.DoesNotContain("[error]", Output.ToString());
        Wait(3f);
        Assert.Equal("GameWin", Host.sceneName);
        // The win is read from the ThirdMode key, not from a FirstMode key.
        Assert.Equal(1, PlayerPrefs.GetInt("ThirdMode_Hard_Win"));
    }

    [Fact]
    public void TimeAttackGivesTimeBackEveryFourthMatchAndEndsInGameWin()
    {
        // Registering with true makes the ComboMode scene carry a TimeAttackMode, which the next
        // lines check.
        Scenes.Register(true);
        Play("ComboMode");
        Assert.NotNull(Find("GameManager").GetComponent<TimeAttackMode>());
        for (int i = 0; i < 3; i++)
        {
            Tap(RightSlot());
            Wait(1.1f);
        }
        Assert.Equal("3장 획득", Text("playerCountText"));
        // After three matches the bonus slider reads 0.25, compared to three decimals.
        Assert.Equal(0.25f, Find("addTimeSlider").GetComponent<Slider>().value, 3);
        int left = int.Parse(Text("timeSliderText"));
        Tap(RightSlot());
        Assert.Equal(1f, Find("addTimeSlider").GetComponent<Slider>().value);
        // The fourth match fills the slider and adds four to five seconds to the remaining time;
        // the range allows for rounding of the shown number.
        Assert.InRange(int.Parse(Text("timeSliderText")) - left, 4, 5);

        // Running the clock out ends in GameWin, with 4 saved as the current combo.
        Wait(63f);
        Assert.Equal("GameWin", Host.sceneName);
        Assert.Equal(4, PlayerPrefs.GetInt("ComboMode_Easy_CurCombo"));
    }

    [Fact]
    public void TimeAttackDeckLoopsWithEveryRightTapCounted()
    {
        Scenes.Register(true);
        Play("ComboMode");
        // Forty-five matches are more than an Easy deck's 21 cards, so the deck must start over
        // while the combo keeps counting.
        for (int match = 1; match <= 45; match++)
        {
            Tap(RightSlot());
            Assert.Equal(match + " COMBO", Find("ComboText").GetComponent<TMPro.TextMeshProUGUI>().text);
            Wait(1f);
        }
        Assert.DoesNotContain("[error]", Output.ToString());
    }

    [Fact]
    public void WrongTapLocksInputForASecondAndShakesTheSymbol()
    {
        Play("ClassicMode");
        int right = RightSlot();
        int wrong = (right + 1) % 5;
        // A wrong tap sets Touch on the Animator of the symbol at that slot's index among the
        // card's children.
        Tap(wrong);
        Animator shaking = Newest("PlayerCard").transform.GetChild(wrong).GetComponent<Animator>();
        Assert.True(shaking.GetBool("Touch"));
        // A right tap while input is locked is ignored, so the count stays at 1.
        Tap(right);
        Assert.Equal("1 cards won", Text("playerCardText"));

        // After one second the shake and the lock have ended, and the same right tap now counts.
        Wait(1f);
        Assert.False(shaking.GetBool("Touch"));
        Tap(right);
        Assert.Equal("2 cards won", Text("playerCardText"));
    }

    [Fact]
    public void PauseMenuStopsTheTimersUntilResume()
    {
        Play("ComboMode");
        // While paused, 15 seconds pass with the scene and the shown time unchanged.
        Click("Menu");
        string left = Text("timeSliderText");
        Wait(15f);
        Assert.Equal("ComboMode_Easy", Host.sceneName);
        Assert.Equal(left, Text("timeSliderText"));

        Click("Resume");
        // After Resume, 14 seconds are enough for the round to end in GameWin.
        Wait(14f);
        Assert.Equal("GameWin", Host.sceneName);
    }
}
