/*
 * Stops the player's hoMove path follower at fixed waypoints and restarts it from the "waveis"
 * preference. Each frame, reaching waypoint 10, 15, 21, 34, 39, 47 or 49 pauses hoMove and
 * disables it. A "waveis" value from 1 to 10 re-enables and resumes hoMove, but only the first
 * time that value is seen, because its check flag is then cleared. Any other value does nothing.
 */
using UnityEngine;

public class Handler1 : MonoBehaviour {
	public GameObject player;
	public bool check1,check2,check3,check4,check5,check6,check7,check8,check9,check10;
	public hoMove hoScript;
	// Use this for initialization
	void Start () 
	{
		check1 = true;
		check2=true;	
		check3=true;
		check4=true;	
		check5=true;	
		check6=true;	
		check7=true;	
		check8=true;	
		check9=true;
		check10=true;
		// The code below also calls GetComponent<hoMove>() on player again, which returns the same
		// component that is cached here.
		hoScript = player.GetComponent<hoMove>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		print ("wayPoint..."+hoScript.currentPoint);
		// The pause runs before the resume checks, so in a frame where both apply, hoMove ends up
		// enabled and resumed.
		if(hoScript.currentPoint==10 || hoScript.currentPoint==15 || hoScript.currentPoint==21 || hoScript.currentPoint ==34 || hoScript.currentPoint == 39|| hoScript.currentPoint == 47|| hoScript.currentPoint == 49 )
		{
			hoScript.Pause();
			player.GetComponent<hoMove>().enabled=false;
		}
	
	
		if(PlayerPrefs.GetInt("waveis")==1)
		{
			if(check1)
			{ 
				player.GetComponent<hoMove>().enabled=true;
				hoScript.Resume();
				// With the flag cleared, this wave value never resumes movement again, so the next
				// stop waits for a new wave number.
				check1=false;
			}
		}
		else if(PlayerPrefs.GetInt("waveis")==2)
		{
			if(check2)
			{
				player.GetComponent<hoMove>().enabled=true;
				check2=false;
				hoScript.Resume();
			}
		}
		else if(PlayerPrefs.GetInt("waveis")==3)
		{
			if(check3)
			{
				player.GetComponent<hoMove>().enabled=true;
				check3=false;
				hoScript.Resume();
			}
		}
		else if(PlayerPrefs.GetInt("waveis")==4)
		{
			if(check4)
			{
				player.GetComponent<hoMove>().enabled=true;
				check4=false;
				hoScript.Resume();
			}
		}
		else if(PlayerPrefs.GetInt("waveis")==5)
		{
			if(check5)
			{
				player.GetComponent<hoMove>().enabled=true;
				check5=false;
				hoScript.Resume();
			}
		}
		else if(PlayerPrefs.GetInt("waveis")==6)
		{
			if(check6)
			{
				player.GetComponent<hoMove>().enabled=true;
				check6=false;
				hoScript.Resume();
			}
		}
		else if(PlayerPrefs.GetInt("waveis")==7)
		{
			if(check7)
			{
				player.GetComponent<hoMove>().enabled=true;
				check7=false;
				hoScript.Resume();
			}
		}
		else if(PlayerPrefs.GetInt("waveis")==8)
		{
			if(check8)
			{
				player.GetComponent<hoMove>().enabled=true;
				check8=false;
				hoScript.Resume();
			}
		}
		else if(PlayerPrefs.GetInt("waveis")==9)
		{
			if(check9)
			{
				player.GetComponent<hoMove>().enabled=true;
				check9=false;
				hoScript.Resume();
			}
		}
		else if(PlayerPrefs.GetInt("waveis")==10)
		{
			if(check10)
			{
				player.GetComponent<hoMove>().enabled=true;
				check10=false;
				hoScript.Resume();
			}
		}
	}
}
