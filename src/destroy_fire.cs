using UnityEngine;

public class destroy_fire : MonoBehaviour {
	public bool activated = false;
	
	void OnTriggerEnter(Collider col){
		// The trigger does nothing until activated is set.
		if(!activated)
			return;
		// removing the flame effect from player if it's under the effect 
		// and go through this trigger
		if(col.gameObject.name.Contains("Player")){
			if(col.gameObject.GetComponent<player_controller>() == null) 
				return;
			col.gameObject.GetComponent<player_controller>().SetFire(false);
		}
		// This check is not exclusive with the Player one, and here player_controller sits on the
		// collider's parent.
		if(col.gameObject.name.Contains("Capsule_body") || col.gameObject.name.Contains("Capsule")){
			if(col.gameObject.transform.parent.GetComponent<player_controller>() == null) 
				return;
			col.gameObject.transform.parent.GetComponent<player_controller>().SetFire(false);

		}
	}

}
