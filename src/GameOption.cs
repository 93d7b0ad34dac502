/*
 * Runs an options panel that keeps the chosen language and the sound on/off state in PlayerPrefs
 * and swaps the sound button sprite to match. Start hides the panel when a language is already
 * saved, and leaves it open on first run. SelectLanguage stores a choice at once and then has the
 * scene's SetLocaleUI refresh its text. The Sound key counts as on when it is 0 or 1 and off when
 * it is any other value, so a key that was never set reads as on.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOption : MonoBehaviour
{
    private int saveLanguage;

    public Image sound;

    public Sprite soundOn;
    public Sprite soundOff;

    public bool soundOpt;

    /// <summary>
    /// OnEnable runs every time the panel is shown, so the icon picks up any Sound change made
    /// while the panel was hidden; this only happens when soundOpt is set.
    /// </summary>
    private void OnEnable()
    {
        if (soundOpt)
        InitSoundIcon();
    }

    private void Start()
    {
        // A Language value of 0 means no language has been chosen yet, so the panel stays open
        // with 1 as the default. Otherwise it keeps the saved language for Save and hides itself.
        if(PlayerPrefs.GetInt("Language") == 0)
        {
            saveLanguage = 1;
        }
        else
        {
            saveLanguage = PlayerPrefs.GetInt("Language");
            gameObject.SetActive(false);
        }
    }

    public void SelectLanguage(int num)
    {
        // Only 1 to 7 are stored. Any other number leaves the saved language as it was, but the
        // text below is still refreshed.
        switch (num)
        {
            case 1: saveLanguage = num; PlayerPrefs.SetInt("Language", saveLanguage);break;
            case 2: saveLanguage = num; PlayerPrefs.SetInt("Language", saveLanguage);break;
            case 3: saveLanguage = num; PlayerPrefs.SetInt("Language", saveLanguage);break;
            case 4: saveLanguage = num; PlayerPrefs.SetInt("Language", saveLanguage);break;
            case 5: saveLanguage = num; PlayerPrefs.SetInt("Language", saveLanguage);break;
            case 6: saveLanguage = num; PlayerPrefs.SetInt("Language", saveLanguage);break;
            case 7: saveLanguage = num; PlayerPrefs.SetInt("Language", saveLanguage);break;
        }
        // Needs an active object named SetGameUIText that carries SetLocaleUI, or this line
        // throws.
        GameObject.Find("SetGameUIText").GetComponent<SetLocaleUI>().SetLocaleText();
    }

    public void SaveOption()
    {
        gameObject.SetActive(false);
    }

    public void LanguageSaveOption()
    {
        // On first run with no selection, saveLanguage is still 1, so closing through here always
        // leaves a nonzero language saved.
        PlayerPrefs.SetInt("Language", saveLanguage);
        gameObject.SetActive(false);
    }

    public void SetSoundOnOff()
    {
        // A missing key (0) counts as on, so the first tap turns sound off and stores 2.
        if (PlayerPrefs.GetInt("Sound") == 0 || PlayerPrefs.GetInt("Sound") == 1)
        {
            sound.sprite = soundOff;
            PlayerPrefs.SetInt("Sound", 2);
            SoundManager.StopSound();
        }
        else
        {
            sound.sprite = soundOn;
            PlayerPrefs.SetInt("Sound", 1);
            SoundManager.PlaySound();
        }
    }

    public void InitSoundIcon()
    {
        if (PlayerPrefs.GetInt("Sound") == 0 || PlayerPrefs.GetInt("Sound") == 1)
        {
            sound.sprite = soundOn;
        }
        else
        {
            sound.sprite = soundOff;
        }


    }

}
