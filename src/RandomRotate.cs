/*
 * Spins its object at a random speed per axis, 10 to 60 a second, drawn once in Start; hide stops
 * it and hides it.
 */
using UnityEngine;

public class RandomRotate : MonoBehaviour {

	// Set while the level panel is open.
	public bool hide = false;

	private Vector3 speed;

	void Start () {
		speed = new Vector3(Random.Range(10f, 60f), Random.Range(10f, 60f), Random.Range(10f, 60f));
	}

	void Update () {
		GetComponent<Renderer>().enabled = !hide;
		if(!hide){
			transform.Rotate(speed * Time.deltaTime);
		}
	}
}
