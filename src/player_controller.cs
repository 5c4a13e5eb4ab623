using UnityEngine;

public class player_controller : MonoBehaviour {
	public bool isPlayer2 = false;
	public bool hasFire = false;
	public GameObject fire; // flame effect shown while the player carries fire
	public level_logic logic;

	public void SetFire(bool flag){
		hasFire = flag;
		fire.SetActive(flag);
	}

	// counts the death and puts the player back at the most recent checkpoint
	public void OnDeath(){
		ApplicationModel.death++;
		transform.position = logic.MostRecentCheckpoint().transform.position;
	}
}
