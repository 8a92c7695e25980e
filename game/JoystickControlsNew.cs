/*
 * Each frame, copies the movement joystick's axes into inputControl, negating the horizontal value
 * so X is reversed.
 */
using UnityEngine;

public class JoystickControlsNew : MonoBehaviour {
	public CNAbstractController  MovementJoystick ;
	public InputControl inputControl;
    
	void Start () {
        	
	}
	
	void Update () {
        inputControl.moveX = -MovementJoystick .GetAxis ("Horizontal");
		inputControl.moveY = MovementJoystick .GetAxis ("Vertical");
	}
	
}
