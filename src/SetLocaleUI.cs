using UnityEngine;
using UnityEngine.UI;


//로컬 호출 페이지의 텍스트 번역 
public class SetLocaleUI : MonoBehaviour {

	//텍스트가 있는 게임오브젝트 저장용
	public Text[] gameTextUI;


	//텍스트ID 저장용
	public int[] localeID;


	// Use this for initialization
	void Start () {
		SetLocaleText ();

	}
	

	//번역 텍스트 씬에서 출력
	public void SetLocaleText(){

		// localeID[a] gives the text for gameTextUI[a], so localeID needs at least as many entries
		// as gameTextUI.
		for (int a = 0; a < gameTextUI.GetLength (0); a++) {
			gameTextUI [a].text = LocaleXML.GetLocaleParams (localeID[a], PlayerPrefs.GetInt ("Language"));
		}
	}



}
