using UnityEngine;

public class constant_velocity : MonoBehaviour {
	public float velocity = 2;
	// Use this for initialization
	void Start () {
		this.GetComponent<Rigidbody>().velocity = this.transform.forward * velocity;
	}
	
	// Update is called once per frame
	void Update () {
		// Physics keeps the direction and the speed is restored each frame; zero velocity stays
		// zero.
		this.GetComponent<Rigidbody>().velocity = this.GetComponent<Rigidbody>().velocity.normalized * velocity;
	}
}
