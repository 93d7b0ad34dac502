/*
 * Scene and menu helpers called from the UI: direct or progress-bar scene loads, pause-style menus
 * that toggle Time.timeScale, and popups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NextScenes : MonoBehaviour
{
    public GameObject comboModeGuide;
    public GameObject servivalModeGuide;
    public GameObject freeAndBuy;
    public GameObject loadingPage;
    public Slider loadingSlider;
    public void NextScene(string name)
    {
        SceneManager.LoadScene(name);
        Time.timeScale = 1;
    }

    public void LoadingNextScene(string name)
    {
        StartCoroutine(StartLoading(name));
    }

    IEnumerator StartLoading(string sceneName)
    {
        AsyncOperation op = Application.LoadLevelAsync(sceneName);
        // With activation held back, load progress stops at 0.9, which is why the loop switches
        // branches at that value.
        op.allowSceneActivation = false; //로딩 이후 바로 실행 막기

        loadingPage.SetActive(true); //로딩 페이지 오픈
        float timer = 0.0f;
        while (!op.isDone)
        {
            yield return null;
            timer += Time.deltaTime;

            if (op.progress >= 0.9f)
            {
                // Lerp clamps t to 1, so once timer reaches one second the slider lands on exactly
                // 1 and the equality check can pass.
                loadingSlider.value = Mathf.Lerp(loadingSlider.value, 1f, timer);
                if (loadingSlider.value == 1.0f)
                {
                    op.allowSceneActivation = true;
                }
            }
            else
            {
                loadingSlider.value = Mathf.Lerp(loadingSlider.value, op.progress, timer);
                if (loadingSlider.value >= op.progress)
                {
                    // Resetting timer restarts the easing toward the next progress value.
                    timer = 0.0f;
                }
            }
        }

        yield break; //코루틴 종료
    }

    public void RetryScene()
    {
        string curScene = SelectGameLevel.curSceneName;
        StartCoroutine(StartLoading(curScene));
        // timer advances by scaled deltaTime, so if timeScale were still 0 from a pause menu, the
        // slider would never move.
        Time.timeScale = 1;
    }

    public void CloseMenu(GameObject menuUI)
    {
        menuUI.SetActive(false);
        Time.timeScale = 1;
    }

    public void OpenMenu(GameObject menuUI)
    {
        menuUI.SetActive(true);
        // A timeScale of zero pauses scaled time; CloseMenu restores it to 1.
        Time.timeScale = 0;
    }

    public void CheckComboModeBuy()
    {
        comboModeGuide.SetActive(true);
    }

    public void CheckServivalModeBuy()
    {
        servivalModeGuide.SetActive(true);
    }

    public void OpenPurchasePopup(GameObject popupUI)
    {
        popupUI.SetActive(true);
    }

    public void GoToPlayStore()
    {
        // Opens a store listing through a market URI.
        Application.OpenURL("market://details?id=com.jalnenia.touchmon_pro");
    }
}
