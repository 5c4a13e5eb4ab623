using UnityEngine;

public class checkpoint : MonoBehaviour {
	public int sequence_num;
	public level_logic logic;
	public bool active = false; // indicate whether the checkpoint has been reached

	/// <summary>
	/// Cleared on first entry, so the light and particles start once and the checkpoint stays
	/// active.
	/// </summary>
	bool once = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	// when player go through the boundary of the checkpoint, update the state
	void OnTriggerEnter(Collider col){
		if(once && col.gameObject.name.Contains("Player")){
			active = true;
			once = false;

			//spotlight up
			transform.FindChild("Spotlight").GetComponent<Light>().enabled = true;


			// particle effect up
			transform.FindChild("p1").GetComponent<ParticleSystem>().Play();
		}
	}
}
