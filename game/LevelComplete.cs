using UnityEngine;

public class LevelComplete : MonoBehaviour {

  public  int enemyCount;
    public int kill;
    public int currentlevel;
  public  int[] enemykill = {14, 17, 20};
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void checkstatus()
    {
        if(kill >= enemykill[currentlevel])
        {
            ((GameManagerScript)FindObjectOfType(typeof(GameManagerScript))).complete = true;
        }
    }
}
