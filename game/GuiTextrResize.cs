/*
 * Once, at start, sizes a GUITexture to a square 15% of the screen width, with its offsets also
 * scaled by width.
 */
using UnityEngine;

public class GuiTextrResize : MonoBehaviour 
{

	public GUITexture txtr;
	// Use this for initialization
	void Start () 
	{

				txtr.pixelInset = new Rect(Screen.width * 0.016f,
		           Screen.width * 0.018f,
		                           Screen.width * 0.15f,
		                           Screen.width * 0.15f);
	}
	
}
