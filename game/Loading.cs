/*
 * Starts an asynchronous scene load chosen by PlayerPrefs flags and draws two progress bars whose
 * widths grow with load progress.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
 	public Texture2D fullProgressBar;
	public Texture2D halfProgressBar;
 private  AsyncOperation async;
 
 private int screenWidth;
 private int screenHeight;

    // Use this for initialization
    void Start () {
           screenWidth = Screen.width;
         screenHeight = Screen.height;
		 
        // "changeposition" is checked first and wins if both flags are 1. That case loads build
        // index 2, otherwise index 5 is loaded. If neither flag is 1, async stays null and no bar
        // is drawn.
        if (PlayerPrefs.GetInt("changeposition") == 1)
        {
           async = Application.LoadLevelAsync(2);
           
           LoadALevel(2);
        }

        else if (PlayerPrefs.GetInt("changeposition2") == 1)
        {
               async = Application.LoadLevelAsync(5);
           
           LoadALevel(5);
        }
    }
	
	// Update is called once per frame
	void Update () {
		if (async != null)
			Debug.Log(""+async.progress);
	}
	IEnumerator LoadALevel(int levelIndex)
  {
 async = Application.LoadLevelAsync(levelIndex);

  
yield return new WaitForSeconds(async.progress);

  }
        

   void OnGUI() {
        if(async != null) {
         

            // Screen size is read once in Start. For example, a 1400 px wide screen gives x = 100,
            // and at progress 0.5 the bars are 460 and 400 px wide.
            GUI.DrawTexture(new Rect(screenWidth / 7 - 100 , screenHeight - 60, 920f * async.progress,20),fullProgressBar);

             GUI.DrawTexture(new Rect(screenWidth / 7 - 100 , screenHeight - 60, 800f * async.progress,20),halfProgressBar);
            
        }
 
    } 

}
