/*
 * On start, increments a launch counter kept in PlayerPrefs. After half a second it fills the
 * ProgressBarFill image to one half, waits for RoomsAndWardrobeInit to report doneLoading,
 * completes the bar and loads MainScene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Splash : MonoBehaviour {
    AsyncOperation progress;
    Image progressBar;
    int appStartedNumber;
    float myProgress;

    void Awake() {
    }

    void Start() {
        // A missing key means this is the first launch, so the stored count becomes 1.
        if (PlayerPrefs.HasKey("appStartedNumber")) {
            this.appStartedNumber = PlayerPrefs.GetInt("appStartedNumber");
        }
        else {
            this.appStartedNumber = 0;
        }
        this.appStartedNumber++;
        PlayerPrefs.SetInt("appStartedNumber", this.appStartedNumber);

        // The scene must contain an object named ProgressBarFill with an Image, or this line
        // throws.
        progressBar = GameObject.Find("ProgressBarFill").GetComponent<Image>();

        Invoke("StartLoadingScene", 0.5f);
    }

    IEnumerator LoadScene1() {
        yield return new WaitForSeconds(0.5f);

        progress = Application.LoadLevelAsync("MainScene");
        yield return progress;
    }

    void StartLoadingScene() {
        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene2() {
        while (!RoomsAndWardrobeInit.Instance.doneLoading) {
            yield return null;
        }
        progress.allowSceneActivation = true;
    }

    /// <summary>
    /// Each step adds 0.05 about every 0.01 s. The bar holds near half until doneLoading is true.
    /// The last loop runs while progress is at most 1, so it ends one step past full.
    /// </summary>
    IEnumerator LoadScene() {
        while (myProgress < .25f) {
            myProgress += .05f;
            progressBar.fillAmount = myProgress;
            yield return new WaitForSeconds(.01f);
        }

        while (myProgress < .5f) {
            myProgress += .05f;
            progressBar.fillAmount = myProgress;
            yield return new WaitForSeconds(.01f);
        }

        while (!RoomsAndWardrobeInit.Instance.doneLoading) {
            yield return null;
        }

        while (myProgress <= 1f) {
            myProgress += .05f;
            progressBar.fillAmount = myProgress;
            yield return new WaitForSeconds(.01f);
        }

        Application.LoadLevel("MainScene");
    }
}
