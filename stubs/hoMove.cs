// Stand-in for the hoMove waypoint mover add-on: moves its GameObject along the waypoints, one after
// the other, at a speed; currentPoint is the waypoint it last reached.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public Vector3[] waypoints = new Vector3[0];
	public float speed = 5;
	public int currentPoint;
	private bool paused;

	public void Pause()
	{
		paused = true;
	}

	public void Resume()
	{
		paused = false;
	}

	void Update()
	{
		if (paused || currentPoint + 1 >= waypoints.Length)
			return;
		Vector3 next = waypoints[currentPoint + 1];
		float distance = Vector3.Distance(transform.position, next);
		float step = speed * Time.deltaTime;
		if (step >= distance)
		{
			transform.position = next;
			currentPoint++;
		}
		else
			transform.position = transform.position + (next - transform.position) * (step / distance);
	}
}
