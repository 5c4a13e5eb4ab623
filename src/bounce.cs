using UnityEngine;

public class bounce : MonoBehaviour {
	Vector3 initial;
	// Use this for initialization
	void Start () {
		initial = this.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		float t = Time.time * 1.0f % 1;
		// A parabola gives height 0 at t = 0 and 1 and a peak of 0.5 at t = 0.5, so there is one
		// hop per second.
		this.transform.position = initial + Vector3.up * .5f * (1 - 4*(t - .5f) * (t - .5f));
	}
}
