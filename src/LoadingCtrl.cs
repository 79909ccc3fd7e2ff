/*
 * Loads the scene named by LoadSceneName asynchronously. Once per frame until loading finishes, it
 * shows progress as a rounded percentage and as the bar's fill.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingCtrl : MonoBehaviour
{
	public static string nextScene;
	public Image progressBar;
	public Text ProgressTxt;
	public string LoadSceneName;
	AsyncOperation async;

	void Start()
	{
		StartCoroutine(StartLoad());
	}
	 
	
	public IEnumerator StartLoad()
	{
	   	AsyncOperation async = SceneManager.LoadSceneAsync(LoadSceneName);
	    while(!async.isDone) {
	        // A progress of 0.456 displays as 46.
	        int pRounded = Mathf.RoundToInt(async.progress*100);
	        ProgressTxt.text = pRounded.ToString();
	        progressBar.fillAmount = async.progress;
	        yield return true;
	    }
	}
}
