/*
 * Fills a three-section statistics popup from saved PlayerPrefs values, with every label looked up
 * through LocaleXML in the stored language. SetRecord picks one of three record pages by number
 * and rewrites all twenty-eight shared labels: a title, then for each of three sections a header,
 * four row captions and four result values. Enabling the object resets it to page 1 and labels the
 * three buttons with the same locale ids that serve as the three page titles. The layout is the
 * same on every page; only the locale ids and PlayerPrefs keys differ.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no state besides the Inspector-assigned Text references; everything shown is read again
/// from PlayerPrefs on each SetRecord call, so nothing here needs saving or clearing.
/// </summary>
public class RecordPopup : MonoBehaviour {

	/// <summary>
	/// Page heading; gets locale 100, 101 or 102 for pages 1, 2 and 3, the same ids btn1 to btn3
	/// receive.
	/// </summary>
	public Text title;
	/// <summary>
	/// Header of the first section; locale 120 on every page, so only the rows beneath it change
	/// between pages.
	/// </summary>
	public Text level1;

	/// <summary>
	/// Row captions for section one. Row three is always 118; row four is 119 on pages 1 and 3 and
	/// 128 on page 2; rows one and two are 116/117, 126/127 or 129/130 by page.
	/// </summary>
	public Text level1_Condition1;
	public Text Level1_Condition2;
	public Text Level1_Condition3;
	public Text Level1_Condition4;

	/// <summary>
	/// Values for the four captions: two counts, each followed by a suffix string, then two
	/// integers split by 60 into two numbers, each with its own suffix.
	/// </summary>
	public Text level1_Result1;
	public Text level1_Result2;
	public Text level1_Result3;
	public Text level1_Result4;

	/// <summary>
	/// Second section header, locale 121 on every page; its captions repeat section one's ids for
	/// the page, and its values read the _Normal_ keys.
	/// </summary>
	public Text level2;

	public Text level2_Condition1;
	public Text Level2_Condition2;
	public Text Level2_Condition3;
	public Text Level2_Condition4;

	/// <summary>
	/// Filled from the current page's prefix joined with _Normal_, e.g. ClassicMode_Normal_Win on
	/// page 1.
	/// </summary>
	public Text level2_Result1;
	public Text level2_Result2;
	public Text level2_Result3;
	public Text level2_Result4;

	/// <summary>
	/// Third section header, locale 122, paired with the _Hard_ keys.
	/// </summary>
	public Text level3;

	public Text level3_Condition1;
	public Text Level3_Condition2;
	public Text Level3_Condition3;
	public Text Level3_Condition4;

	public Text level3_Result1;
	public Text level3_Result2;
	public Text level3_Result3;
	public Text level3_Result4;


	/// <summary>
	/// Labels for the three page buttons; set only in OnEnable and never touched by SetRecord.
	/// </summary>
	public Text btn1;
	public Text btn2;
	public Text btn3;

	/// <summary>
	/// Runs each time the popup is activated, so it always reopens on page 1 whatever page was
	/// showing when it was last hidden. Because the language is read on every lookup, a language
	/// changed while the popup was hidden shows here on the next enable.
	/// </summary>
	public void OnEnable(){
		SetRecord (1);
		btn1.text = LocaleXML.GetLocaleParams (100, PlayerPrefs.GetInt ("Language"));
		btn2.text = LocaleXML.GetLocaleParams (101, PlayerPrefs.GetInt ("Language"));
		btn3.text = LocaleXML.GetLocaleParams (102, PlayerPrefs.GetInt ("Language"));
	}


	/// <summary>
	/// Rewrites every label for page num: 1 reads ClassicMode_ keys, 2 ComboMode_ keys, 3
	/// ServivalMode_ keys, each with Easy, Normal and Hard for sections one to three. A key never
	/// saved reads as 0. If any Text reference is unassigned, the assignment throws and the labels
	/// after it on that page are left as they were.
	/// </summary>
	public void SetRecord(int num){
		switch (num) {
		case 1: 
			title.text = LocaleXML.GetLocaleParams (100, PlayerPrefs.GetInt ("Language"));
			level1.text = LocaleXML.GetLocaleParams (120, PlayerPrefs.GetInt ("Language"));

			// The same four caption ids are reused for all three sections of this page.
			level1_Condition1.text = LocaleXML.GetLocaleParams (116, PlayerPrefs.GetInt ("Language"));
			Level1_Condition2.text = LocaleXML.GetLocaleParams (117, PlayerPrefs.GetInt ("Language"));
			Level1_Condition3.text = LocaleXML.GetLocaleParams (118, PlayerPrefs.GetInt ("Language"));
			Level1_Condition4.text = LocaleXML.GetLocaleParams (119, PlayerPrefs.GetInt ("Language"));


			// A count followed directly by suffix 123; a stored 7 gives "7" and then that string
			// with nothing between them, so any spacing has to come from the locale text.
			level1_Result1.text = PlayerPrefs.GetInt ("ClassicMode_Easy_Win").ToString () + LocaleXML.GetLocaleParams (123, PlayerPrefs.GetInt ("Language"));
			level1_Result2.text = PlayerPrefs.GetInt ("ClassicMode_Easy_Lose").ToString () + LocaleXML.GetLocaleParams (123, PlayerPrefs.GetInt ("Language"));
			// Splits the stored integer by integer division and remainder by 60: 125 gives "2" +
			// locale 124 + "5" + locale 125. The remainder is not zero-padded, so 65 shows "1" and
			// "5", and a missing key shows "0" and "0".
			level1_Result3.text = (PlayerPrefs.GetInt ("ClassicMode_Easy_TotalPlaytime") / 60).ToString () + LocaleXML.GetLocaleParams (124, PlayerPrefs.GetInt ("Language")) +
			(PlayerPrefs.GetInt ("ClassicMode_Easy_TotalPlaytime") % 60).ToString () + LocaleXML.GetLocaleParams (125, PlayerPrefs.GetInt ("Language"));
			// Same split applied to the FastPlaytime key, read twice, once for each part.
			level1_Result4.text = (PlayerPrefs.GetInt ("ClassicMode_Easy_FastPlaytime") / 60).ToString () + LocaleXML.GetLocaleParams (124, PlayerPrefs.GetInt ("Language")) +
			(PlayerPrefs.GetInt ("ClassicMode_Easy_FastPlaytime") % 60).ToString () + LocaleXML.GetLocaleParams (125, PlayerPrefs.GetInt ("Language"));

			level2.text = LocaleXML.GetLocaleParams (121, PlayerPrefs.GetInt ("Language"));

			level2_Condition1.text = LocaleXML.GetLocaleParams (116, PlayerPrefs.GetInt ("Language"));
			Level2_Condition2.text = LocaleXML.GetLocaleParams (117, PlayerPrefs.GetInt ("Language"));
			Level2_Condition3.text = LocaleXML.GetLocaleParams (118, PlayerPrefs.GetInt ("Language"));
			Level2_Condition4.text = LocaleXML.GetLocaleParams (119, PlayerPrefs.GetInt ("Language"));

			// These key strings must match exactly the ones used where the values are stored, or
			// GetInt silently returns 0.
			level2_Result1.text = PlayerPrefs.GetInt ("ClassicMode_Normal_Win").ToString () + LocaleXML.GetLocaleParams (123, PlayerPrefs.GetInt ("Language"));
			level2_Result2.text = PlayerPrefs.GetInt ("ClassicMode_Normal_Lose").ToString () + LocaleXML.GetLocaleParams (123, PlayerPrefs.GetInt ("Language"));
			level2_Result3.text = (PlayerPrefs.GetInt ("ClassicMode_Normal_TotalPlaytime") / 60).ToString () + LocaleXML.GetLocaleParams (124, PlayerPrefs.GetInt ("Language")) +
			(PlayerPrefs.GetInt ("ClassicMode_Normal_TotalPlaytime") % 60).ToString () + LocaleXML.GetLocaleParams (125, PlayerPrefs.GetInt ("Language"));
			level2_Result4.text = (PlayerPrefs.GetInt ("ClassicMode_Normal_FastPlaytime") / 60).ToString () + LocaleXML.GetLocaleParams (124, PlayerPrefs.GetInt ("Language")) +
			(PlayerPrefs.GetInt ("ClassicMode_Normal_FastPlaytime") % 60).ToString () + LocaleXML.GetLocaleParams (125, PlayerPrefs.GetInt ("Language"));

			level3.text = LocaleXML.GetLocaleParams (122, PlayerPrefs.GetInt ("Language"));

			level3_Condition1.text = LocaleXML.GetLocaleParams (116, PlayerPrefs.GetInt ("Language"));
			Level3_Condition2.text = LocaleXML.GetLocaleParams (117, PlayerPrefs.GetInt ("Language"));
			Level3_Condition3.text = LocaleXML.GetLocaleParams (118, PlayerPrefs.GetInt ("Language"));
			Level3_Condition4.text = LocaleXML.GetLocaleParams (119, PlayerPrefs.GetInt ("Language"));

			// Hard section of page 1; apart from the key names the lines match the Easy and Normal
			// blocks above.
			level3_Result1.text = PlayerPrefs.GetInt ("ClassicMode_Hard_Win").ToString () + LocaleXML.GetLocaleParams (123, PlayerPrefs.GetInt ("Language"));
			level3_Result2.text = PlayerPrefs.GetInt ("ClassicMode_Hard_Lose").ToString () + LocaleXML.GetLocaleParams (123, PlayerPrefs.GetInt ("Language"));
			level3_Result3.text = (PlayerPrefs.GetInt ("ClassicMode_Hard_TotalPlaytime") / 60).ToString () + LocaleXML.GetLocaleParams (124, PlayerPrefs.GetInt ("Language")) +
			(PlayerPrefs.GetInt ("ClassicMode_Hard_TotalPlaytime") % 60).ToString () + LocaleXML.GetLocaleParams (125, PlayerPrefs.GetInt ("Language"));
			level3_Result4.text = (PlayerPrefs.GetInt ("ClassicMode_Hard_FastPlaytime") / 60).ToString () + LocaleXML.GetLocaleParams (124, PlayerPrefs.GetInt ("Language")) +
			(PlayerPrefs.GetInt ("ClassicMode_Hard_FastPlaytime") % 60).ToString () + LocaleXML.GetLocaleParams (125, PlayerPrefs.GetInt ("Language"));
		
			break;
		// Page 2 reads ComboMode_ keys; its first two values come from MaxCombo and CurCombo
		// rather than Win and Lose, still with suffix 123.
		case 2:
			title.text = LocaleXML.GetLocaleParams (101, PlayerPrefs.GetInt ("Language"));
			level1.text = LocaleXML.GetLocaleParams (120, PlayerPrefs.GetInt ("Language"));

			// Row four uses caption 128 here, the only page that does not use 119 for it.
			level1_Condition1.text = LocaleXML.GetLocaleParams (126, PlayerPrefs.GetInt ("Language"));
			Level1_Condition2.text = LocaleXML.GetLocaleParams (127, PlayerPrefs.GetInt ("Language"));
			Level1_Condition3.text = LocaleXML.GetLocaleParams (118, PlayerPrefs.GetInt ("Language"));
			Level1_Condition4.text = LocaleXML.GetLocaleParams (128, PlayerPrefs.GetInt ("Language"));


			level1_Result1.text = PlayerPrefs.GetInt ("ComboMode_Easy_MaxCombo").ToString () + LocaleXML.GetLocaleParams (123, PlayerPrefs.GetInt ("Language"));
			level1_Result2.text = PlayerPrefs.GetInt ("ComboMode_Easy_CurCombo").ToString () + LocaleXML.GetLocaleParams (123, PlayerPrefs.GetInt ("Language"));
			// Duration rows are built exactly as on page 1, only with ComboMode_ keys.
			level1_Result3.text = (PlayerPrefs.GetInt ("ComboMode_Easy_TotalPlaytime") / 60).ToString () + LocaleXML.GetLocaleParams (124, PlayerPrefs.GetInt ("Language")) +
			(PlayerPrefs.GetInt ("ComboMode_Easy_TotalPlaytime") % 60).ToString () + LocaleXML.GetLocaleParams (125, PlayerPrefs.GetInt ("Language"));
			level1_Result4.text = (PlayerPrefs.GetInt ("ComboMode_Easy_FastPlaytime") / 60).ToString () + LocaleXML.GetLocaleParams (124, PlayerPrefs.GetInt ("Language")) +
			(PlayerPrefs.GetInt ("ComboMode_Easy_FastPlaytime") % 60).ToString () + LocaleXML.GetLocaleParams (125, PlayerPrefs.GetInt ("Language"));

			level2.text = LocaleXML.GetLocaleParams (121, PlayerPrefs.GetInt ("Language"));

			level2_Condition1.text = LocaleXML.GetLocaleParams (126, PlayerPrefs.GetInt ("Language"));
			Level2_Condition2.text = LocaleXML.GetLocaleParams (127, PlayerPrefs.GetInt ("Language"));
			Level2_Condition3.text = LocaleXML.GetLocaleParams (118, PlayerPrefs.GetInt ("Language"));
			Level2_Condition4.text = LocaleXML.GetLocaleParams (128, PlayerPrefs.GetInt ("Language"));

			// Normal section of page 2.
			level2_Result1.text = PlayerPrefs.GetInt ("ComboMode_Normal_MaxCombo").ToString () + LocaleXML.GetLocaleParams (123, PlayerPrefs.GetInt ("Language"));
			level2_Result2.text = PlayerPrefs.GetInt ("ComboMode_Normal_CurCombo").ToString () + LocaleXML.GetLocaleParams (123, PlayerPrefs.GetInt ("Language"));
			level2_Result3.text = (PlayerPrefs.GetInt ("ComboMode_Normal_TotalPlaytime") / 60).ToString () + LocaleXML.GetLocaleParams (124, PlayerPrefs.GetInt ("Language")) +
			(PlayerPrefs.GetInt ("ComboMode_Normal_TotalPlaytime") % 60).ToString () + LocaleXML.GetLocaleParams (125, PlayerPrefs.GetInt ("Language"));
			level2_Result4.text = (PlayerPrefs.GetInt ("ComboMode_Normal_FastPlaytime") / 60).ToString () + LocaleXML.GetLocaleParams (124, PlayerPrefs.GetInt ("Language")) +
			(PlayerPrefs.GetInt ("ComboMode_Normal_FastPlaytime") % 60).ToString () + LocaleXML.GetLocaleParams (125, PlayerPrefs.GetInt ("Language"));

			level3.text = LocaleXML.GetLocaleParams (122, PlayerPrefs.GetInt ("Language"));

			level3_Condition1.text = LocaleXML.GetLocaleParams (126, PlayerPrefs.GetInt ("Language"));
			Level3_Condition2.text = LocaleXML.GetLocaleParams (127, PlayerPrefs.GetInt ("Language"));
			Level3_Condition3.text = LocaleXML.GetLocaleParams (118, PlayerPrefs.GetInt ("Language"));
			Level3_Condition4.text = LocaleXML.GetLocaleParams (128, PlayerPrefs.GetInt ("Language"));

			// Hard section of page 2.
			level3_Result1.text = PlayerPrefs.GetInt ("ComboMode_Hard_MaxCombo").ToString () + LocaleXML.GetLocaleParams (123, PlayerPrefs.GetInt ("Language"));
			level3_Result2.text = PlayerPrefs.GetInt ("ComboMode_Hard_CurCombo").ToString () + LocaleXML.GetLocaleParams (123, PlayerPrefs.GetInt ("Language"));
			level3_Result3.text = (PlayerPrefs.GetInt ("ComboMode_Hard_TotalPlaytime") / 60).ToString () + LocaleXML.GetLocaleParams (124, PlayerPrefs.GetInt ("Language")) +
			(PlayerPrefs.GetInt ("ComboMode_Hard_TotalPlaytime") % 60).ToString () + LocaleXML.GetLocaleParams (125, PlayerPrefs.GetInt ("Language"));
			level3_Result4.text = (PlayerPrefs.GetInt ("ComboMode_Hard_FastPlaytime") / 60).ToString () + LocaleXML.GetLocaleParams (124, PlayerPrefs.GetInt ("Language")) +
			(PlayerPrefs.GetInt ("ComboMode_Hard_FastPlaytime") % 60).ToString () + LocaleXML.GetLocaleParams (125, PlayerPrefs.GetInt ("Language"));

			break;
		// Page 3 reads keys spelled ServivalMode_, which must match the spelling wherever these
		// values are written.
		case 3: 
			title.text = LocaleXML.GetLocaleParams (102, PlayerPrefs.GetInt ("Language"));
			level1.text = LocaleXML.GetLocaleParams (120, PlayerPrefs.GetInt ("Language"));

			level1_Condition1.text = LocaleXML.GetLocaleParams (129, PlayerPrefs.GetInt ("Language"));
			Level1_Condition2.text = LocaleXML.GetLocaleParams (130, PlayerPrefs.GetInt ("Language"));
			Level1_Condition3.text = LocaleXML.GetLocaleParams (118, PlayerPrefs.GetInt ("Language"));
			Level1_Condition4.text = LocaleXML.GetLocaleParams (119, PlayerPrefs.GetInt ("Language"));


			level1_Result1.text = PlayerPrefs.GetInt ("ServivalMode_Easy_MaxFirstWin").ToString () + LocaleXML.GetLocaleParams (123, PlayerPrefs.GetInt ("Language"));
			// The one result row that takes suffix 131 instead of 123; this holds for all three
			// sections of page 3.
			level1_Result2.text = PlayerPrefs.GetInt ("ServivalMode_Easy_CurWin").ToString () + LocaleXML.GetLocaleParams (131, PlayerPrefs.GetInt ("Language"));
			level1_Result3.text = (PlayerPrefs.GetInt ("ServivalMode_Easy_TotalPlaytime") / 60).ToString () + LocaleXML.GetLocaleParams (124, PlayerPrefs.GetInt ("Language")) +
			(PlayerPrefs.GetInt ("ServivalMode_Easy_TotalPlaytime") % 60).ToString () + LocaleXML.GetLocaleParams (125, PlayerPrefs.GetInt ("Language"));
			level1_Result4.text = (PlayerPrefs.GetInt ("ServivalMode_Easy_FastPlaytime") / 60).ToString () + LocaleXML.GetLocaleParams (124, PlayerPrefs.GetInt ("Language")) +
			(PlayerPrefs.GetInt ("ServivalMode_Easy_FastPlaytime") % 60).ToString () + LocaleXML.GetLocaleParams (125, PlayerPrefs.GetInt ("Language"));

			level2.text = LocaleXML.GetLocaleParams (121, PlayerPrefs.GetInt ("Language"));

			level2_Condition1.text = LocaleXML.GetLocaleParams (129, PlayerPrefs.GetInt ("Language"));
			Level2_Condition2.text = LocaleXML.GetLocaleParams (130, PlayerPrefs.GetInt ("Language"));
			Level2_Condition3.text = LocaleXML.GetLocaleParams (118, PlayerPrefs.GetInt ("Language"));
			Level2_Condition4.text = LocaleXML.GetLocaleParams (119, PlayerPrefs.GetInt ("Language"));

			// Normal section of page 3, with MaxFirstWin and CurWin as its two counts.
			level2_Result1.text = PlayerPrefs.GetInt ("ServivalMode_Normal_MaxFirstWin").ToString () + LocaleXML.GetLocaleParams (123, PlayerPrefs.GetInt ("Language"));
			level2_Result2.text = PlayerPrefs.GetInt ("ServivalMode_Normal_CurWin").ToString () + LocaleXML.GetLocaleParams (131, PlayerPrefs.GetInt ("Language"));
			level2_Result3.text = (PlayerPrefs.GetInt ("ServivalMode_Normal_TotalPlaytime") / 60).ToString () + LocaleXML.GetLocaleParams (124, PlayerPrefs.GetInt ("Language")) +
			(PlayerPrefs.GetInt ("ServivalMode_Normal_TotalPlaytime") % 60).ToString () + LocaleXML.GetLocaleParams (125, PlayerPrefs.GetInt ("Language"));
			level2_Result4.text = (PlayerPrefs.GetInt ("ServivalMode_Normal_FastPlaytime") / 60).ToString () + LocaleXML.GetLocaleParams (124, PlayerPrefs.GetInt ("Language")) +
			(PlayerPrefs.GetInt ("ServivalMode_Normal_FastPlaytime") % 60).ToString () + LocaleXML.GetLocaleParams (125, PlayerPrefs.GetInt ("Language"));

			level3.text = LocaleXML.GetLocaleParams (122, PlayerPrefs.GetInt ("Language"));

			level3_Condition1.text = LocaleXML.GetLocaleParams (129, PlayerPrefs.GetInt ("Language"));
			Level3_Condition2.text = LocaleXML.GetLocaleParams (130, PlayerPrefs.GetInt ("Language"));
			Level3_Condition3.text = LocaleXML.GetLocaleParams (118, PlayerPrefs.GetInt ("Language"));
			Level3_Condition4.text = LocaleXML.GetLocaleParams (119, PlayerPrefs.GetInt ("Language"));

			level3_Result1.text = PlayerPrefs.GetInt ("ServivalMode_Hard_MaxFirstWin").ToString () + LocaleXML.GetLocaleParams (123, PlayerPrefs.GetInt ("Language"));
			// Second count of the Hard section, again followed by suffix 131.
			level3_Result2.text = PlayerPrefs.GetInt ("ServivalMode_Hard_CurWin").ToString () + LocaleXML.GetLocaleParams (131, PlayerPrefs.GetInt ("Language"));
			level3_Result3.text = (PlayerPrefs.GetInt ("ServivalMode_Hard_TotalPlaytime") / 60).ToString () + LocaleXML.GetLocaleParams (124, PlayerPrefs.GetInt ("Language")) +
			(PlayerPrefs.GetInt ("ServivalMode_Hard_TotalPlaytime") % 60).ToString () + LocaleXML.GetLocaleParams (125, PlayerPrefs.GetInt ("Language"));
			// Last label written for page 3; with Rows one to four all set, every label on the
			// popup has now been replaced.
			level3_Result4.text = (PlayerPrefs.GetInt ("ServivalMode_Hard_FastPlaytime") / 60).ToString () + LocaleXML.GetLocaleParams (124, PlayerPrefs.GetInt ("Language")) +
			(PlayerPrefs.GetInt ("ServivalMode_Hard_FastPlaytime") % 60).ToString () + LocaleXML.GetLocaleParams (125, PlayerPrefs.GetInt ("Language"));

			// There is no default branch, so a num outside 1 to 3 leaves every label showing
			// whatever it held before.
			break;

		}

	}


}
