/*
 * Aims the camera at the player and eases it toward a point 5 units along the player's right and 8
 * units up.
 */
using UnityEngine;

public class camera_follow_single : MonoBehaviour {
	public GameObject player;

	Vector3 offset;
	Vector3 cameraVelocity = new Vector3(0,0,0);
	// Use this for initialization
	void Start () {
		offset = this.transform.position - player.transform.position;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Looking before moving aims from last frame's camera position.
		this.transform.LookAt(player.transform);
		this.transform.position = Vector3.SmoothDamp(this.transform.position, 
		                                             player.transform.position 
		                                             + player.transform.right * 5f 
		                                             + Vector3.up * 8f,
		                                             ref cameraVelocity, .12f);
	}
}
