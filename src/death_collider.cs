using UnityEngine;

public class death_collider : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	// invokes the OnDeath() function in players,
	// and marks snowballs that go into this collider.
	void OnTriggerEnter(Collider col){
		if(col.gameObject.name.Contains("Player")){
			col.gameObject.transform.GetComponent<player_controller>().OnDeath();
			// Velocity is zeroed after OnDeath so the player carries no momentum.
			col.gameObject.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
		else if(col.gameObject.name.Contains("Snowball")){
			// Objects named "Snowball" must carry custom_snowball; "Sphere" objects are flagged only if
			// they carry one.
			col.gameObject.transform.GetComponent<custom_snowball>().belowLOD = true;
		}else if(col.gameObject.name.Contains("Sphere")){
			if(col.gameObject.transform.GetComponent<custom_snowball>() != null)
				col.gameObject.transform.GetComponent<custom_snowball>().belowLOD = true;
		}
	}

}
