/*
 * In Awake, sizes a GUITexture to a square 9% of the screen width; ShowJoyStick later makes it
 * visible.
 */
using UnityEngine;

public class GuiTextrResizeMove : MonoBehaviour 
{
	
	public GUITexture txtr;
	
	void Awake()
	{
		txtr.pixelInset = new Rect(Screen.width * 0.047f,
		                           Screen.width * 0.047f,
		                           Screen.width * 0.09f,
		                           Screen.width * 0.09f);
		
	}
	
	public void ShowJoyStick()
	{
		txtr.enabled = true;
	}
}
