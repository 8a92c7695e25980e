// Stand-ins for the weapon, input and on-screen joystick add-ons: WeaponBehavior and InputControl
// hold the fields that the scripts read and write; CNAbstractController gives the stick's axes,
// which a host sets with Touch("x y").
using System.Globalization;
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
	public int bulletsLeft;
	public int bulletsToReload;
}

public class InputControl : MonoBehaviour
{
	public float moveX;
	public float moveY;
}

public class CNAbstractController : MonoBehaviour
{
	public float horizontal, vertical;

	public float GetAxis(string axisName)
	{
		return axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0;
	}

	public void Touch(string xy)
	{
		string[] parts = xy.Split(' ');
		horizontal = float.Parse(parts[0], CultureInfo.InvariantCulture);
		vertical = float.Parse(parts[1], CultureInfo.InvariantCulture);
	}
}
