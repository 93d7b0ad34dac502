/*
 * Pauses all audio when the stored Sound setting is 2 and unpauses it when 1; any other value
 * changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {

	// Use this for initialization
	void Awake(){
        StopSound();
    }

	public static void StopSound(){
        if (PlayerPrefs.GetInt("Sound") == 2)
            AudioListener.pause = true;
	}

	public static void PlaySound(){
        if (PlayerPrefs.GetInt("Sound") == 1)
            AudioListener.pause = false;
    }
}
