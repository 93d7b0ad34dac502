/*
 * Fills a results screen once, when the component starts: it reads the static scene name held by
 * SelectGameLevel, picks one of nine mode and difficulty cases, and writes localized labels and
 * saved numbers into the Text fields. Every label string comes from LocaleXML.GetLocaleParams with
 * the language index saved under the Language key, so the locale table must already be loaded.
 * Counts and times come from PlayerPrefs keys built from the same scene name. Times are stored as
 * whole seconds and shown as minutes plus seconds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no state of its own beyond the Inspector-assigned Text references; every value is read
/// fresh from PlayerPrefs in Start, so it shows whatever is stored there at that moment.
/// </summary>
public class GameResultManager : MonoBehaviour
{
    /// <summary>
    /// Title and difficulty labels; the title id depends on the mode (classic, combo or Servival
    /// case) and the level id depends on the difficulty suffix.
    /// </summary>
    public Text modeTitle;
    public Text modeLevel;
    /// <summary>
    /// Label and number pairs whose meaning changes by mode: wins and losses in the classic cases,
    /// max and current combo in the combo cases, and MaxFirstWin and CurWin in the Servival cases.
    /// </summary>
    public Text win;
    public Text winCount;
    public Text lose;
    public Text loseCount;
    /// <summary>
    /// Set once from fixed locale ids in Start, the same for every mode.
    /// </summary>
    public Text btn1;
    public Text btn2;
    /// <summary>
    /// Current and best play time pairs; the labels come from the locale table and the time texts
    /// are built from seconds stored in PlayerPrefs.
    /// </summary>
    public Text curPlay;
    public Text bestPlay;
    public Text curPlayTime;
    public Text bestPlayTime;

    /// <summary>
    /// Runs once before the first frame; changing the Language preference afterwards does not
    /// refresh these texts, because nothing here reads them again.
    /// </summary>
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 when the Language key was never saved, and GetLocaleParams
        // maps 0 to the literal string Error, so every label reads Error until a language of 1, 2
        // or 3 is stored.
        btn1.text = LocaleXML.GetLocaleParams(402, PlayerPrefs.GetInt("Language"));
        btn2.text = LocaleXML.GetLocaleParams(403, PlayerPrefs.GetInt("Language"));

        // The scene name must match one of the case strings exactly, including the Servival
        // spelling; any other name falls to default.
        switch (SelectGameLevel.curSceneName)
        {
            // Classic cases share title id 100 and win and lose label ids 400 and 401; only the
            // level id (120, 121, 122 for Easy, Normal, Hard) and the PlayerPrefs key prefix
            // differ.
            case "ClassicMode_Easy":
                modeTitle.text = LocaleXML.GetLocaleParams(100, PlayerPrefs.GetInt("Language"));
                modeLevel.text = LocaleXML.GetLocaleParams(120, PlayerPrefs.GetInt("Language"));
                win.text = LocaleXML.GetLocaleParams(400, PlayerPrefs.GetInt("Language"));
                lose.text = LocaleXML.GetLocaleParams(401, PlayerPrefs.GetInt("Language"));
                // Missing keys read as 0, so a difficulty never played shows 0 wins and 0 losses.
                winCount.text = PlayerPrefs.GetInt("ClassicMode_Easy_Win").ToString();
                loseCount.text = PlayerPrefs.GetInt("ClassicMode_Easy_Lose").ToString();
                curPlay.text = LocaleXML.GetLocaleParams(133, PlayerPrefs.GetInt("Language"));
                bestPlay.text = LocaleXML.GetLocaleParams(119, PlayerPrefs.GetInt("Language"));
                // CurrentPlayTime is shared by all cases and holds seconds: integer division gives
                // minutes and the remainder gives seconds, each followed by the unit strings 124
                // and 125, so 125 seconds becomes 2, unit 124, 5, unit 125; the seconds are not
                // zero-padded.
                curPlayTime.text = (PlayerPrefs.GetInt("CurrentPlayTime") / 60).ToString() + LocaleXML.GetLocaleParams(124, PlayerPrefs.GetInt("Language"))
               + (PlayerPrefs.GetInt("CurrentPlayTime") % 60).ToString() + LocaleXML.GetLocaleParams(125, PlayerPrefs.GetInt("Language"));
                // The best time reads a per-mode FastPlaytime key; if that key was never written
                // it shows 0 minutes 0 seconds rather than an empty value.
                bestPlayTime.text = (PlayerPrefs.GetInt("ClassicMode_Easy_FastPlaytime") / 60).ToString() + LocaleXML.GetLocaleParams(124, PlayerPrefs.GetInt("Language"))
                + (PlayerPrefs.GetInt("ClassicMode_Easy_FastPlaytime") % 60).ToString() + LocaleXML.GetLocaleParams(125, PlayerPrefs.GetInt("Language"));
                break;
            // Same layout as Easy, with level id 121 and the ClassicMode_Normal key prefix.
            case "ClassicMode_Normal":
                modeTitle.text = LocaleXML.GetLocaleParams(100, PlayerPrefs.GetInt("Language"));
                modeLevel.text = LocaleXML.GetLocaleParams(121, PlayerPrefs.GetInt("Language"));
                win.text = LocaleXML.GetLocaleParams(400, PlayerPrefs.GetInt("Language"));
                lose.text = LocaleXML.GetLocaleParams(401, PlayerPrefs.GetInt("Language"));
                winCount.text = PlayerPrefs.GetInt("ClassicMode_Normal_Win").ToString();
                loseCount.text = PlayerPrefs.GetInt("ClassicMode_Normal_Lose").ToString();
                curPlay.text = LocaleXML.GetLocaleParams(133, PlayerPrefs.GetInt("Language"));
                bestPlay.text = LocaleXML.GetLocaleParams(119, PlayerPrefs.GetInt("Language"));
                curPlayTime.text = (PlayerPrefs.GetInt("CurrentPlayTime") / 60).ToString() + LocaleXML.GetLocaleParams(124, PlayerPrefs.GetInt("Language"))
               + (PlayerPrefs.GetInt("CurrentPlayTime") % 60).ToString() + LocaleXML.GetLocaleParams(125, PlayerPrefs.GetInt("Language"));
                bestPlayTime.text = (PlayerPrefs.GetInt("ClassicMode_Normal_FastPlaytime") / 60).ToString() + LocaleXML.GetLocaleParams(124, PlayerPrefs.GetInt("Language"))
               + (PlayerPrefs.GetInt("ClassicMode_Normal_FastPlaytime") % 60).ToString() + LocaleXML.GetLocaleParams(125, PlayerPrefs.GetInt("Language"));
                break;
            // Hard uses level id 122 and the ClassicMode_Hard prefix.
            case "ClassicMode_Hard":
                modeTitle.text = LocaleXML.GetLocaleParams(100, PlayerPrefs.GetInt("Language"));
                modeLevel.text = LocaleXML.GetLocaleParams(122, PlayerPrefs.GetInt("Language"));
                win.text = LocaleXML.GetLocaleParams(400, PlayerPrefs.GetInt("Language"));
                lose.text = LocaleXML.GetLocaleParams(401, PlayerPrefs.GetInt("Language"));
                winCount.text = PlayerPrefs.GetInt("ClassicMode_Hard_Win").ToString();
                loseCount.text = PlayerPrefs.GetInt("ClassicMode_Hard_Lose").ToString();
                curPlay.text = LocaleXML.GetLocaleParams(133, PlayerPrefs.GetInt("Language"));
                bestPlay.text = LocaleXML.GetLocaleParams(119, PlayerPrefs.GetInt("Language"));
                curPlayTime.text = (PlayerPrefs.GetInt("CurrentPlayTime") / 60).ToString() + LocaleXML.GetLocaleParams(124, PlayerPrefs.GetInt("Language"))
                + (PlayerPrefs.GetInt("CurrentPlayTime") % 60).ToString() + LocaleXML.GetLocaleParams(125, PlayerPrefs.GetInt("Language"));
                bestPlayTime.text = (PlayerPrefs.GetInt("ClassicMode_Hard_FastPlaytime") / 60).ToString() + LocaleXML.GetLocaleParams(124, PlayerPrefs.GetInt("Language"))
                + (PlayerPrefs.GetInt("ClassicMode_Hard_FastPlaytime") % 60).ToString() + LocaleXML.GetLocaleParams(125, PlayerPrefs.GetInt("Language"));
                break;
            // Combo cases switch the title to 101 and relabel the win and lose slots with ids 126
            // and 127, so the same Text fields show combo figures instead of a win and loss
            // record.
            case "ComboMode_Easy":
                modeTitle.text = LocaleXML.GetLocaleParams(101, PlayerPrefs.GetInt("Language"));
                modeLevel.text = LocaleXML.GetLocaleParams(120, PlayerPrefs.GetInt("Language"));
                win.text =LocaleXML.GetLocaleParams(126, PlayerPrefs.GetInt("Language"));
                lose.text = LocaleXML.GetLocaleParams(127, PlayerPrefs.GetInt("Language"));
                // winCount takes the stored maximum combo and loseCount the current combo, both
                // defaulting to 0 when absent.
                winCount.text = PlayerPrefs.GetInt("ComboMode_Easy_MaxCombo").ToString();
                loseCount.text = PlayerPrefs.GetInt("ComboMode_Easy_CurCombo").ToString();
                curPlay.text = LocaleXML.GetLocaleParams(133, PlayerPrefs.GetInt("Language"));
                // Combo cases use best-play label 128, where the classic and Servival cases use
                // 119.
                bestPlay.text = LocaleXML.GetLocaleParams(128, PlayerPrefs.GetInt("Language"));
                curPlayTime.text = (PlayerPrefs.GetInt("CurrentPlayTime") / 60).ToString() + LocaleXML.GetLocaleParams(124, PlayerPrefs.GetInt("Language"))
                + (PlayerPrefs.GetInt("CurrentPlayTime") % 60).ToString() + LocaleXML.GetLocaleParams(125, PlayerPrefs.GetInt("Language"));
                bestPlayTime.text = (PlayerPrefs.GetInt("ComboMode_Easy_FastPlaytime") / 60).ToString() + LocaleXML.GetLocaleParams(124, PlayerPrefs.GetInt("Language"))
                + (PlayerPrefs.GetInt("ComboMode_Easy_FastPlaytime") % 60).ToString() + LocaleXML.GetLocaleParams(125, PlayerPrefs.GetInt("Language"));
                break;
            // Normal differs from Easy only in level id 121 and the ComboMode_Normal key prefix.
            case "ComboMode_Normal":
                modeTitle.text = LocaleXML.GetLocaleParams(101, PlayerPrefs.GetInt("Language"));
                modeLevel.text = LocaleXML.GetLocaleParams(121, PlayerPrefs.GetInt("Language"));
                win.text = LocaleXML.GetLocaleParams(126, PlayerPrefs.GetInt("Language"));
                lose.text = LocaleXML.GetLocaleParams(127, PlayerPrefs.GetInt("Language"));
                winCount.text = PlayerPrefs.GetInt("ComboMode_Normal_MaxCombo").ToString();
                loseCount.text = PlayerPrefs.GetInt("ComboMode_Normal_CurCombo").ToString();
                curPlay.text = LocaleXML.GetLocaleParams(133, PlayerPrefs.GetInt("Language"));
                bestPlay.text = LocaleXML.GetLocaleParams(128, PlayerPrefs.GetInt("Language"));
                curPlayTime.text = (PlayerPrefs.GetInt("CurrentPlayTime") / 60).ToString() + LocaleXML.GetLocaleParams(124, PlayerPrefs.GetInt("Language"))
                + (PlayerPrefs.GetInt("CurrentPlayTime") % 60).ToString() + LocaleXML.GetLocaleParams(125, PlayerPrefs.GetInt("Language"));

                bestPlayTime.text = (PlayerPrefs.GetInt("ComboMode_Normal_FastPlaytime") / 60).ToString() + LocaleXML.GetLocaleParams(124, PlayerPrefs.GetInt("Language"))
                + (PlayerPrefs.GetInt("ComboMode_Normal_FastPlaytime") % 60).ToString() + LocaleXML.GetLocaleParams(125, PlayerPrefs.GetInt("Language"));
                break;
            // Hard uses level id 122 and the ComboMode_Hard prefix.
            case "ComboMode_Hard":
                modeTitle.text = LocaleXML.GetLocaleParams(101, PlayerPrefs.GetInt("Language"));
                modeLevel.text = LocaleXML.GetLocaleParams(122, PlayerPrefs.GetInt("Language"));
                win.text = LocaleXML.GetLocaleParams(126, PlayerPrefs.GetInt("Language"));
                lose.text = LocaleXML.GetLocaleParams(127, PlayerPrefs.GetInt("Language"));
                winCount.text = PlayerPrefs.GetInt("ComboMode_Hard_MaxCombo").ToString();
                loseCount.text = PlayerPrefs.GetInt("ComboMode_Hard_CurCombo").ToString();
                curPlay.text = LocaleXML.GetLocaleParams(133, PlayerPrefs.GetInt("Language"));
                bestPlay.text = LocaleXML.GetLocaleParams(128, PlayerPrefs.GetInt("Language"));
                curPlayTime.text = (PlayerPrefs.GetInt("CurrentPlayTime") / 60).ToString() + LocaleXML.GetLocaleParams(124, PlayerPrefs.GetInt("Language"))
                + (PlayerPrefs.GetInt("CurrentPlayTime") % 60).ToString() + LocaleXML.GetLocaleParams(125, PlayerPrefs.GetInt("Language"));
                bestPlayTime.text = (PlayerPrefs.GetInt("ComboMode_Hard_FastPlaytime") / 60).ToString() + LocaleXML.GetLocaleParams(124, PlayerPrefs.GetInt("Language"))
                + (PlayerPrefs.GetInt("ComboMode_Hard_FastPlaytime") % 60).ToString() + LocaleXML.GetLocaleParams(125, PlayerPrefs.GetInt("Language"));
                break;
            // Servival cases use title 102 and labels 129 and 130, and fill the count slots from
            // the MaxFirstWin and CurWin keys; the key prefix keeps the Servival spelling, so
            // changing it here would read different, empty keys.
            case "ServivalMode_Easy":
                modeTitle.text = LocaleXML.GetLocaleParams(102, PlayerPrefs.GetInt("Language"));
                modeLevel.text = LocaleXML.GetLocaleParams(120, PlayerPrefs.GetInt("Language"));
                win.text = LocaleXML.GetLocaleParams(129, PlayerPrefs.GetInt("Language"));
                lose.text = LocaleXML.GetLocaleParams(130, PlayerPrefs.GetInt("Language"));
                winCount.text = PlayerPrefs.GetInt("ServivalMode_Easy_MaxFirstWin").ToString();
                loseCount.text = PlayerPrefs.GetInt("ServivalMode_Easy_CurWin").ToString();
                curPlay.text = LocaleXML.GetLocaleParams(133, PlayerPrefs.GetInt("Language"));
                bestPlay.text = LocaleXML.GetLocaleParams(119, PlayerPrefs.GetInt("Language"));
                curPlayTime.text = (PlayerPrefs.GetInt("CurrentPlayTime") / 60).ToString() + LocaleXML.GetLocaleParams(124, PlayerPrefs.GetInt("Language"))
                + (PlayerPrefs.GetInt("CurrentPlayTime") % 60).ToString() + LocaleXML.GetLocaleParams(125, PlayerPrefs.GetInt("Language"));
                bestPlayTime.text = (PlayerPrefs.GetInt("ServivalMode_Easy_FastPlaytime") / 60).ToString() + LocaleXML.GetLocaleParams(124, PlayerPrefs.GetInt("Language"))
                + (PlayerPrefs.GetInt("ServivalMode_Easy_FastPlaytime") % 60).ToString() + LocaleXML.GetLocaleParams(125, PlayerPrefs.GetInt("Language"));
                break;
            // Normal variant: level id 121 with the ServivalMode_Normal prefix.
            case "ServivalMode_Normal":
                modeTitle.text = LocaleXML.GetLocaleParams(102, PlayerPrefs.GetInt("Language"));
                modeLevel.text = LocaleXML.GetLocaleParams(121, PlayerPrefs.GetInt("Language"));
                win.text = LocaleXML.GetLocaleParams(129, PlayerPrefs.GetInt("Language"));
                lose.text = LocaleXML.GetLocaleParams(130, PlayerPrefs.GetInt("Language"));
                winCount.text = PlayerPrefs.GetInt("ServivalMode_Normal_MaxFirstWin").ToString();
                loseCount.text = PlayerPrefs.GetInt("ServivalMode_Normal_CurWin").ToString();
                curPlay.text = LocaleXML.GetLocaleParams(133, PlayerPrefs.GetInt("Language"));
                bestPlay.text = LocaleXML.GetLocaleParams(119, PlayerPrefs.GetInt("Language"));
                curPlayTime.text = (PlayerPrefs.GetInt("CurrentPlayTime") / 60).ToString() + LocaleXML.GetLocaleParams(124, PlayerPrefs.GetInt("Language"))
                + (PlayerPrefs.GetInt("CurrentPlayTime") % 60).ToString() + LocaleXML.GetLocaleParams(125, PlayerPrefs.GetInt("Language"));
                bestPlayTime.text = (PlayerPrefs.GetInt("ServivalMode_Normal_FastPlaytime") / 60).ToString() + LocaleXML.GetLocaleParams(124, PlayerPrefs.GetInt("Language"))
                + (PlayerPrefs.GetInt("ServivalMode_Normal_FastPlaytime") % 60).ToString() + LocaleXML.GetLocaleParams(125, PlayerPrefs.GetInt("Language"));
                break;
            // Hard variant: level id 122 with the ServivalMode_Hard prefix.
            case "ServivalMode_Hard":
                modeTitle.text = LocaleXML.GetLocaleParams(102, PlayerPrefs.GetInt("Language"));
                modeLevel.text = LocaleXML.GetLocaleParams(122, PlayerPrefs.GetInt("Language"));
                win.text = LocaleXML.GetLocaleParams(129, PlayerPrefs.GetInt("Language"));
                lose.text = LocaleXML.GetLocaleParams(130, PlayerPrefs.GetInt("Language"));
                winCount.text = PlayerPrefs.GetInt("ServivalMode_Hard_MaxFirstWin").ToString();
                loseCount.text = PlayerPrefs.GetInt("ServivalMode_Hard_CurWin").ToString();
                curPlay.text = LocaleXML.GetLocaleParams(133, PlayerPrefs.GetInt("Language"));
                bestPlay.text = LocaleXML.GetLocaleParams(119, PlayerPrefs.GetInt("Language"));
                curPlayTime.text = (PlayerPrefs.GetInt("CurrentPlayTime") / 60).ToString() + LocaleXML.GetLocaleParams(124, PlayerPrefs.GetInt("Language"))
                + (PlayerPrefs.GetInt("CurrentPlayTime") % 60).ToString() + LocaleXML.GetLocaleParams(125, PlayerPrefs.GetInt("Language"));
                bestPlayTime.text = (PlayerPrefs.GetInt("ServivalMode_Hard_FastPlaytime") / 60).ToString() + LocaleXML.GetLocaleParams(124, PlayerPrefs.GetInt("Language"))
                + (PlayerPrefs.GetInt("ServivalMode_Hard_FastPlaytime") % 60).ToString() + LocaleXML.GetLocaleParams(125, PlayerPrefs.GetInt("Language"));
                break;
            // Any other scene name, including null, writes nothing here; the two button labels set
            // above are then the only texts changed, and the rest keep their Inspector values.
            default:
                break;
        }
    }
}
