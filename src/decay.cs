using UnityEngine;

public class decay : MonoBehaviour {
	public float decayTime = 10f;
	float startTime;

	// Use this for initialization
	void Start () {
		// The lifetime counts from Start, and the object goes decayTime seconds later.
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		//destroy the selected object when timeout
		if(Time.time - startTime > decayTime)
			Destroy(this.gameObject);
	}

}
