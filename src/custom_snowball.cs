using UnityEngine;

public class custom_snowball : MonoBehaviour {

	
	public bool belowLOD = false;
	public GameObject explosionPrefab; // snowball exploding effect
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// When snowball falls out of the boundries, Instantiate the snowball exploding effect
		if(this.transform.position.z < -15){
			GameObject newexplosion = (GameObject)GameObject.Instantiate(explosionPrefab);
			newexplosion.transform.position = this.transform.position;
			Destroy(gameObject);
		}
	}

	// when the snow ball collide with players, invokes the OnDeath() function in players.
	void OnCollisionEnter(Collision col){
		// Any contact with a Player object kills it, and that object must carry player_controller.
		if(col.gameObject.name.Contains("Player")){
			col.gameObject.GetComponent<player_controller>().OnDeath();
		}

		// Once flagged belowLOD, the next collision bursts and removes it.
		if(belowLOD){
			GameObject newexplosion = (GameObject)GameObject.Instantiate(explosionPrefab);
			newexplosion.transform.position = this.transform.position;
			Destroy(gameObject);
		}
	}
}
