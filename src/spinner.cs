using UnityEngine;

public class spinner : MonoBehaviour {
	public bool activated = false;
	public float speed = 90f; // degrees per second

	// Update is called once per frame
	void Update () {
		if(activated)
			transform.Rotate(Vector3.up, speed * Time.deltaTime);
	}
}
