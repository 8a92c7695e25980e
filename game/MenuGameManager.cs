/*
 * Handles menu and level-selection buttons, the sound toggle and the back key. It reads
 * PlayerPrefs each frame, to unlock level buttons and to switch the scene's AudioSource on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGameManager : MonoBehaviour {

	
    public GameObject QuitPanel;
    public GameObject[] loading;
	public GameObject MenuPanel;
    public GameObject TextComingSoon;
	public GameObject[] button;
  

	// Use this for initialization
	void Start ()
	{
	 
	}
	
	// Update is called once per frame
	void Update () {
	
		// Only on the "cityLevelSelection" scene. A flag of 1 enables that level's Button and
		// hides its first child. The button array needs at least five entries.
		if(Application.loadedLevelName.Equals("cityLevelSelection"))
		{
			
			if(PlayerPrefs.GetInt("level1") == 1)
			{
			
				button[0].GetComponent<Button> ().enabled = true;
				button[0].transform.GetChild (0).gameObject.SetActive (false);
				
			}
			
			if(PlayerPrefs.GetInt("level2") == 1)
			{
				
				button[1].GetComponent<Button> ().enabled = true;
				button[1].transform.GetChild (0).gameObject.SetActive (false);
			}
			
			if(PlayerPrefs.GetInt("level3") == 1)
			{
				
				button[2].GetComponent<Button> ().enabled = true;
				button[2].transform.GetChild (0).gameObject.SetActive (false);
				
			}
			
			if(PlayerPrefs.GetInt("level4") == 1)
			{
				
				button[3].GetComponent<Button> ().enabled = true;
				button[3].transform.GetChild (0).gameObject.SetActive (false);
			}
			
			if(PlayerPrefs.GetInt("level5") == 1)
			{
				
				button[4].GetComponent<Button> ().enabled = true;
				button[4].transform.GetChild (0).gameObject.SetActive (false);
			}
					
		}
		
	  // A "sound" value of 0 means sound is on. An unset key also reads as 0, so audio starts
	  // enabled.
	  if(PlayerPrefs.GetInt ("sound") == 0)
				{
					gameObject.GetComponent<AudioSource> ().enabled = true;
				}
				else
				{
					gameObject.GetComponent<AudioSource> ().enabled = false;
				}
			       
    // In a scene whose name contains "menuscene", Escape opens the quit panel. Anywhere else it
    // loads the previous build index, so scene order in the build settings decides where Back
    // leads.
    if(Input.GetKeyDown(KeyCode.Escape))
			{
                if (Application.loadedLevelName.Contains("menuscene"))
                    {
                      QuitPanel.SetActive(true);
	               MenuPanel.SetActive(false);
		            }
		else
		    {
			     Application.LoadLevel(Application.loadedLevel - 1);	     
			     }
        }
	}
	
 
	
	
	public void play()
	{
	// Hides the banner before leaving the menu. This needs AdsManager.bannerView to exist already.
	AdsManager.bannerView.Hide();
		Application.LoadLevel("cityLevelSelection");
	}
	public void share()
	{
		
			SocialNetworks.ShareURL("Commando Jungle Adventure","https://play.google.com/store/apps/details?id=com.example.game");
		}
	

	public void City()
	{
		Application.LoadLevel("cityLevelSelection");
	}
	/// <summary>
	/// Shows the "coming soon" text, and Invoke hides it again after 2 seconds through SwitchOff.
	/// </summary>
	public void Zombie()
	{
	TextComingSoon.SetActive(true);
	Invoke("SwitchOff", 2f);
	}
	/// <summary>
	/// Toggles between 0 (on) and 1 (off). Update applies the new value to the AudioSource on the
	/// next frame.
	/// </summary>
	public void sound()
	{
         if(PlayerPrefs.GetInt ("sound") == 0)
                {
                     PlayerPrefs.SetInt ("sound", 1);
					
            }
            else
            {
                 PlayerPrefs.SetInt ("sound", 0);
				 
            }
	}
	
	public void more()
	{
	    Application.OpenURL ("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}
	
	public void no()
	{
	QuitPanel.SetActive(false);
		MenuPanel.SetActive(true);
	}
	
	public void yes()
	{
	Application.Quit();
	}
	
	public void Back()
	{
		Application.LoadLevel(Application.loadedLevel - 1);
	}
    void SwitchOff()
    {
    TextComingSoon.SetActive(false);
    }
	
    /// <summary>
    /// Each level button shows its loading overlay before the synchronous load begins. Button four
    /// shows "coming soon" instead, so loading[3] is not used here.
    /// </summary>
    public void one()
    {
    loading[0].SetActive(true);
        Application.LoadLevel("Level1");
    }
    public void two()
    {
    loading[1].SetActive(true);
        Application.LoadLevel("Level2");
    }
    public void three()
    {
    loading[2].SetActive(true);
        Application.LoadLevel("Level3");
    }
    public void four()
    {
     TextComingSoon.SetActive(true);
    Invoke("SwitchOff", 2f);
    }
    public void five()
    {
      loading[4].SetActive(true);
        Application.LoadLevel("Level5");
    }

}
