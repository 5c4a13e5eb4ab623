using UnityEngine;

public class blood_drop : MonoBehaviour {


	public bool belowLOD = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter(Collision col){
		if(col.gameObject.name.Contains("Player")){
		}

		// Once flagged belowLOD, any collision removes the drop.
		if(belowLOD){
			Destroy(gameObject);
		}
	}
}
