/*
 * On load, keeps the screen from sleeping and applies the configured resolution and fullscreen
 * flag.
 */
using UnityEngine;

public class ScreenSize : MonoBehaviour {
	public bool fullScreen;
	public int sizeX;
	public int sizeY;



	// Use this for initialization
	void Awake(){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.SetResolution (sizeX, sizeY, fullScreen);
	}
}
