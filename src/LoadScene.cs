/*
 * Starts loading the scene named "2" asynchronously and, every 0.05 s until it finishes, sets the
 * slider to the time since this scene loaded divided by wait, so the bar shows elapsed time rather
 * than load progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour {

	[SerializeField]
	private Slider progressBar;

	private AsyncOperation async;
	[SerializeField]
	private float wait = 30;

	// Use this for initialization
	void Start () {

		StartCoroutine (StartLoad ());
	}

	IEnumerator StartLoad(){

		async = SceneManager.LoadSceneAsync ("2");
		while (!async.isDone) {
			progressBar.value = Time.timeSinceLevelLoad/wait;
			yield return new WaitForSeconds(0.05f);
		}

	}
}
