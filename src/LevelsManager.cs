/*
 * Loads scenes asynchronously by build index while showing a loading screen with a progress
 * slider, a percentage and a level number. Start records the active scene's index, so reload and
 * next-level requests are relative to it. When loadOnCollision is set, a player entering the
 * trigger is sent to index 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelsManager : MonoBehaviour
{
    [SerializeField]
    private GameObject loadScreen;
    [SerializeField]
    private Slider slider;
    [SerializeField]
    private Text fillPercentage;

    [SerializeField]
    private Text levelNum;

    [SerializeField]
    private bool loadOnCollision;

    int curSceneIndex, nextSceneIndex;

    // Start is called before the first frame update
    void Start()
    {
        // Time.timeScale is global and survives scene loads, so a 0 left by ShowLevelPanel would
        // otherwise freeze the new scene.
        Time.timeScale = 1;
        Scene curScene = SceneManager.GetActiveScene();
        curSceneIndex = curScene.buildIndex;
        nextSceneIndex = curSceneIndex + 1;

    }

    public void ReloadScene()
    {
        StartCoroutine(LoadAsynchronously(curSceneIndex));
    }

    public void LoadNextLevel()
    {
        StartCoroutine(LoadAsynchronously(curSceneIndex + 1));
    }

    public void LoadLevelWithBuildIndex(int index)
    {
        StartCoroutine(LoadAsynchronously(index));
    }

    public void QuitToHome()
    {
        StartCoroutine(LoadAsynchronously(0));
    }

    public void ShowLevelPanel(bool isGameWon,string message)
    {
        Time.timeScale = 0;
    }


    IEnumerator LoadAsynchronously(int sceneIndex)
    {
        AsyncOperation op = SceneManager.LoadSceneAsync(sceneIndex);

        loadScreen.SetActive(true);

        levelNum.text = "LEVEL : " + sceneIndex;

        while (!op.isDone)
        {
            // Progress stops at 0.9 until the scene activates, so dividing by 0.9 maps it to 0 to
            // 1. For example, 0.45 becomes 0.5 and is shown as "50 % ".
            float progress = Mathf.Clamp01(op.progress / 0.9f);
            slider.value = progress;
            fillPercentage.text = (int)(progress * 100) + " % ";

            Debug.Log(progress);
            yield return null;
        }
    }

    private void OnDisable()
    {
        // Ends the progress loop if this object is disabled while a load is running.
        StopAllCoroutines();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (loadOnCollision && collision.tag == "Player")
        {
            QuitToHome();
        }
    }
}
