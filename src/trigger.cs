using UnityEngine;

public class trigger : MonoBehaviour {
	public bool active = false; // true while the pressure plate is pressed

	void OnTriggerEnter(Collider col){
		active = true;
	}

	void OnTriggerExit(Collider col){
		active = false;
	}
}
