/*
 * Runs a level each frame. It counts objects tagged "Flesh" and "FleshRagdoll", shows the living
 * count and the WeaponBehavior ammunition, and sets the AudioSource from the "sound" preference.
 * The level is won when both counts reach zero, and lost when another script sets failed. Either
 * way it shows a panel and plays a clip, and LevelEnd then shows an ad and freezes time. A win
 * also stores a flag in PlayerPrefs, keyed by scene name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameManagerScript : MonoBehaviour
{
	public GameObject[] Enemy;
	public GameObject[] EnemyDead;
	public bool failed;
	public bool complete;
	public GameObject terrain;
	public GameObject enemies;
	public GameObject completePanel;
	public GameObject FailedPanel;
	public GameObject Objective;
	public GameObject PlayerGunInThisLevel;
	public Text RemainingEnemies;
	public Text NumberOfBulletsLeft;
	public Text BulletsToReload;
	public AudioSource AudioSourceObject;
	public AudioClip[] clips;
	// Use this for initialization
	void Start ()
	{
		// Random.Range with ints excludes its upper bound, so clips 0 to 2 are start sounds, 3 and
		// 4 are win sounds, and 5 and 6 are fail sounds; clips needs at least seven entries.
		AudioSourceObject.clip=clips[Random.Range(0,3)];
		AudioSourceObject.Play();
		terrain.SetActive(true);
		enemies.SetActive(true);
		StartCoroutine(SwitchOff());
	}

	IEnumerator SwitchOff()
	{
		yield return new WaitForSeconds(2f);
		Objective.SetActive(false);
	}

	// Update is called once per frame
	void Update ()
	{
		Enemy= GameObject.FindGameObjectsWithTag ("Flesh");
		RemainingEnemies.text = Enemy.Length.ToString ();
		NumberOfBulletsLeft.text=PlayerGunInThisLevel.GetComponent<WeaponBehavior>().bulletsLeft.ToString ();
		BulletsToReload.text=PlayerGunInThisLevel.GetComponent<WeaponBehavior>().bulletsToReload.ToString ();
		EnemyDead= GameObject.FindGameObjectsWithTag ("FleshRagdoll");
		

		// A "sound" value of 0 enables this object's AudioSource, and 0 is also what GetInt
		// returns for a key that was never set.
		if(PlayerPrefs.GetInt("sound") == 0)
		{
			gameObject.GetComponent<AudioSource>().enabled = true;
		}
		else
		{
			gameObject.GetComponent<AudioSource>().enabled = false;
		}
		
		// The level is won only when no living enemies and no ragdolls remain, and only once.
		if (Enemy.Length + EnemyDead.Length <= 0 && !completePanel.activeSelf)
		{
			complete = true;
		}
		if (complete)
		{
			completePanel.SetActive (true);
		if(Application.loadedLevelName.Equals("Level1")){
			PlayerPrefs.SetInt("level1",1);
		}else if(Application.loadedLevelName.Equals("Level2")){
			PlayerPrefs.SetInt("level2",1);
		}else if(Application.loadedLevelName.Equals("Level3")){
			PlayerPrefs.SetInt("level3",1);
		}else if(Application.loadedLevelName.Equals("Level4")){
			PlayerPrefs.SetInt("level4",1);
		}else if(Application.loadedLevelName.Equals("Level5")){
			PlayerPrefs.SetInt("level5",1);
		}
			AudioSourceObject.clip=clips[Random.Range(3,5)];
			AudioSourceObject.Play();
			StartCoroutine(LevelEnd());
			// Clearing complete at once means the win is handled one time only, because the
			// now-active completePanel stops the check above from setting it again.
			complete = false;
		}
		if (failed)
		{
			FailedPanel.SetActive (true);
			AudioSourceObject.clip=clips[Random.Range(5,7)];
			AudioSourceObject.Play();
			StartCoroutine(LevelEnd());
			failed = false;
		}
	}

	IEnumerator LevelEnd()
	{
		yield return new WaitForSeconds(0.1f);
		AdsManager.ShowAdmobInterstitial();
		yield return new WaitForSeconds(0.1f);
		// The ad call and both waits happen before timeScale is set to 0, because WaitForSeconds
		// runs on scaled time.
		Time.timeScale = 0;
	}

	

}
