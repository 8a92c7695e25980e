/*
 * Jitters this object's local position randomly until the shake timer runs out, then returns it to
 * the local origin.
 */
using UnityEngine;

[System.Serializable]
public class shakerJS : MonoBehaviour {
	public GameObject camera;
	public float shake = 1;
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;

	public void Start () {
	}

	public void Update () {
		if (shake > 0) {
			print (Random.insideUnitSphere);
			transform.localPosition = Random.insideUnitSphere * shakeAmount;
			// Drains decreaseFactor per second, so shake 1 lasts one second at the default rate.
			shake -= Time.deltaTime * decreaseFactor;
		 }else{
			shake = 0;
			transform.localPosition=Vector3.zero;
		}
	}
}
