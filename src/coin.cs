using UnityEngine;

public class coin : MonoBehaviour {

	public level_logic level;
	public AudioSource coin_fx;
	float timestamp;
	bool alive = true; // state variable of current coin

	public GameObject coin_death_Prefab; // coin vanishing effect

	/// <summary>
	/// The alive guard makes a coin add only one star, even when several colliders enter.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if(!alive)
			return;
		if(col.gameObject.name.Contains("Player")){
			// make sure player instances have the player_controller attached
			if(col.gameObject.GetComponent<player_controller>() == null) 
				return;

			alive = false;

			// Only the mesh is hidden, so coin_fx can finish playing; Update removes the object
			// two seconds after timestamp.
			transform.Find("Cylinder").gameObject.SetActive(false);
			timestamp = Time.time;
			ApplicationModel.current_star++;
			GameObject coin_effect = (GameObject)Instantiate(coin_death_Prefab);
			coin_effect.transform.position = transform.position;
			coin_fx.Play();
		}
		else if(col.gameObject.name.Contains("Capsule_body") || col.gameObject.name.Contains("Capsule")){
			if(col.gameObject.transform.parent.GetComponent<player_controller>() == null) 
				return;
			ApplicationModel.current_star++;
			coin_fx.Play();
			alive = false;
			GameObject coin_effect = (GameObject)Instantiate(coin_death_Prefab);
			coin_effect.transform.position = transform.position;

			transform.Find("Cylinder").gameObject.SetActive(false);
			timestamp = Time.time;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		//destroy the coin object after waiting for 2s(for the sound effect to end)
		if(Time.time - timestamp > 2f && !alive){
			Destroy(gameObject);
		}
	}
}
