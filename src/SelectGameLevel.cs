using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// levelNum (1 to 3) selects element levelNum - 1 of levelString, levelCardString,
/// levelMonsterString and gameSceneName, so each array needs at least three entries.
/// </summary>
public class SelectGameLevel : MonoBehaviour {
	public int levelNum = 1; //1:easy, 2:normal, 3:hard
	/// <summary>
	/// Static, so the chosen scene name stays readable after the scene load.
	/// </summary>
	public static string curSceneName = "none"; // 씬 이름 저장
	public UnityEngine.UI.Text levelText;
	public int[] levelString;


	public UnityEngine.UI.Text levelCardDesc;
	public int[] levelCardString;

	public UnityEngine.UI.Text levelMonsterDesc;
	public int[] levelMonsterString;

	public string[] gameSceneName;
	public GameObject loadingPage; // 로딩창
	public UnityEngine.UI.Slider loadingSlider; // 로딩창의 슬라이더

	//난이도 버튼 오브젝트 저장용
	public GameObject leftBtn;
	public GameObject rightBtn;


	// Use this for initialization
	void Start () {
		LevelText ();
	}
	


	//난이도 우측 버튼 선택시
	public void SelectRightButton(){
		levelNum++;

		// Clamped to the range 1 to 3; any other value would match no case in LevelText or
		// StartGame.
		if (levelNum > 3) {
			levelNum = 3;
		}
		LevelText ();
	}

	//난이도 좌측 버튼 선택시
	public void SelectLeftButton(){
		levelNum--;

		if (levelNum < 1) {
			levelNum = 1;
		}

		LevelText ();

	}

	//난이도 텍스트 표시
	public void LevelText(){
		switch (levelNum) {
		case 1: 
			levelText.text = LocaleXML.GetLocaleParams (
				levelString[0], PlayerPrefs.GetInt ("Language"));

			levelCardDesc.text = LocaleXML.GetLocaleParams
			(levelCardString[0], PlayerPrefs.GetInt ("Language"));

			levelMonsterDesc.text = LocaleXML.GetLocaleParams
			(levelMonsterString[0], PlayerPrefs.GetInt ("Language"));

			// Case 1 hides only the left button and case 3 only the right one. Case 2 shows both,
			// which is how a hidden button comes back.
			leftBtn.SetActive (false);		
			break;
		case 2: 
			levelText.text = LocaleXML.GetLocaleParams (
				levelString[1], PlayerPrefs.GetInt ("Language"));

			levelCardDesc.text = LocaleXML.GetLocaleParams
			(levelCardString[1], PlayerPrefs.GetInt ("Language"));

			levelMonsterDesc.text = LocaleXML.GetLocaleParams
			(levelMonsterString[1], PlayerPrefs.GetInt ("Language"));

			leftBtn.SetActive (true);
			rightBtn.SetActive (true);
			break;
		case 3: 
			levelText.text = LocaleXML.GetLocaleParams (
				levelString[2], PlayerPrefs.GetInt ("Language"));
			
			levelCardDesc.text = LocaleXML.GetLocaleParams
			(levelCardString[2], PlayerPrefs.GetInt ("Language"));
			
			levelMonsterDesc.text = LocaleXML.GetLocaleParams
			(levelMonsterString[2], PlayerPrefs.GetInt ("Language"));

			rightBtn.SetActive (false);
			break;
		}
	}
	


	public void StartGame(){
		switch (levelNum) {
		case 1:
			curSceneName = gameSceneName [0];
			StartCoroutine (StartLoading (curSceneName));
			break;

		case 2:
			curSceneName = gameSceneName [1];
			StartCoroutine (StartLoading (curSceneName));
                break;

		case 3:
			curSceneName = gameSceneName [2];
			StartCoroutine (StartLoading (curSceneName));

			break;
		}


	}

	IEnumerator StartLoading(string sceneName){
		AsyncOperation op = Application.LoadLevelAsync (sceneName);
		op.allowSceneActivation = false; // Scene 갱신을 false로 바꿔줘서 activation 이 실행되지 않도록 바꿔준다.

		loadingPage.SetActive (true); // 로딩 창 띄움.

		float timer = 0.0f; // 로딩시간 체크변수
		// While allowSceneActivation is false, op.isDone stays false, so the loop continues until
		// activation is allowed.
		while (!op.isDone) {
			yield return null;
			timer += Time.deltaTime; // 로딩시간 계산

            // With activation held back, Unity stops progress at 0.9, so 0.9 counts as fully
            // loaded.
            if (op.progress >= 0.9f) {            // 이동될 씬이 모두 로딩된경우
				// timer keeps growing here, so Lerp's t reaches 1 and pulls the bar to 1.
				loadingSlider.value = Mathf.Lerp(loadingSlider.value, 1f, timer); // 슬라이드 값을 1로 set
				if (loadingSlider.value == 1f)  // 슬라이드 값이 1로됐을때.
				{
					op.allowSceneActivation = true;
				}
			} 
			else {
				loadingSlider.value = Mathf.Lerp(loadingSlider.value, op.progress, timer); // 슬라이드 값을 op.progress(현재 로딩값) 으로  set
				if (loadingSlider.value >= op.progress) {
					// Resetting timer restarts the easing for the next progress step.
					timer = 0f; // 슬라이드값이 op.progress를 초과하였을경우. 타이머 초기화
				}
			}
		}
	}






}
