/*
 * Keeps a cover overlay alive across scene loads and shows it whenever the app goes to the
 * background. It hides the overlay about fakeLoadingRemovalTimer seconds later, or when
 * SetShowFakeLoading tells it to. Static flags let other scripts turn this on and check whether
 * the overlay is up. The overlay is the first child, and its own first two children are moved in
 * front of the camera after every scene load.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FakeLoading : MonoBehaviour
{
	public static FakeLoading Instance
	{
		get
		{
			if (FakeLoading.instance == null)
			{
				FakeLoading.instance = (FindObjectOfType(typeof(FakeLoading)) as FakeLoading);
			}
			return FakeLoading.instance;
		}
	}

	private void OnEnable()
	{
		SceneManager.sceneLoaded += this.OnLevelLoaded;
	}

	private void OnDisable()
	{
		SceneManager.sceneLoaded -= this.OnLevelLoaded;
	}

	private void OnLevelLoaded(Scene scene, LoadSceneMode mode)
	{
		// Both children are placed at the camera's z plus one, so they sit just in front of the
		// new scene's main camera.
		if (base.transform.GetChild(0).GetChild(0).position.z != Camera.main.transform.position.z + 1f)
		{
			Transform firstChild = base.transform.GetChild(0).GetChild(0);
			Transform secondChild = base.transform.GetChild(0).GetChild(1);
			Vector3 position = new Vector3(0f, 0f, Camera.main.transform.position.z + 1f);
			secondChild.position = position;
			firstChild.position = position;
		}
	}

	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	private void DisableFakeLoadingPopup()
	{
		FakeLoading.fakeLoadingCurrentlyActive = false;
		base.transform.GetChild(0).gameObject.SetActive(false);
	}

	private void OnApplicationPause(bool status)
	{
		if (status)
		{
			if (FakeLoading.showFakeLoading)
			{
				base.CancelInvoke("DisableFakeLoadingPopup");
				base.transform.GetChild(0).gameObject.SetActive(true);
				FakeLoading.fakeLoadingCurrentlyActive = true;
				// Invoke runs on scaled time and would not fire while timeScale is 0. In that case
				// the resume branch starts a real-time coroutine instead.
				if (Time.timeScale == 1f)
				{
					base.Invoke("DisableFakeLoadingPopup", FakeLoading.fakeLoadingRemovalTimer);
				}
			}
		}
		else if (Time.timeScale != 1f)
		{
			base.StartCoroutine("RemoveTimerWithZeroTimeScale");
		}
	}

	public void ActivateFakeLoading(bool status)
	{
		base.transform.GetChild(0).gameObject.SetActive(status);
	}

	private IEnumerator RemoveTimerWithZeroTimeScale()
	{
		float pauseTime = Time.realtimeSinceStartup;
		float desiredSeconds = pauseTime + FakeLoading.fakeLoadingRemovalTimer;
		// This waits on realtimeSinceStartup, which keeps advancing whatever the time scale is.
		while (Time.realtimeSinceStartup < desiredSeconds)
		{
			yield return null;
		}
		if (base.transform.GetChild(0).gameObject.activeSelf)
		{
			this.DisableFakeLoadingPopup();
		}
		yield break;
	}

	public void SetShowFakeLoading(string message)
	{
		if (!FakeLoading.showFakeLoading)
		{
			FakeLoading.showFakeLoading = true;
		}
		// It only acts while the overlay is shown. An empty message hides the overlay at once, and
		// any other message is parsed as the number of seconds to wait. float.Parse throws on text
		// that isn't a number.
		if (base.transform.GetChild(0).gameObject.activeSelf)
		{
			base.CancelInvoke("DisableFakeLoadingPopup");
			if (message.Equals(string.Empty))
			{
				this.DisableFakeLoadingPopup();
				return;
			}
			base.Invoke("DisableFakeLoadingPopup", float.Parse(message));
		}
	}

	public static bool showFakeLoading = false;

	private static FakeLoading instance;

	public static bool fakeLoadingCurrentlyActive = false;

	public static int fakeLoadingRemovalTimer = 2;
}
