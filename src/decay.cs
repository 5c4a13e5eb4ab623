using UnityEngine;

public class decay : MonoBehaviour {
	public float decayTime = 10f;
	float f;

	// Use this for initialization
	void Start () {
		// The lifetime counts from Start, and the object goes decayTime seconds later.
		f = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		//destroy the selected object when timeout
		if(Time.time - f > decayTime)
			Destroy(this.gameObject);
	}

}
