/*
 * Follows one character at its starting displacement scaled by a zoom factor. Each of two cameras
 * takes half the screen and reads its own stick axis to change zoom.
 */
using UnityEngine;

public class camera_follow_2 : MonoBehaviour {
	public Transform character;
	Vector3 dist;
	Vector3 cameraVelocity = Vector3.zero;
	public float smoothTime = .02f;
	Vector3 offset = Vector3.zero;
	float zoom = 1.5f;
	// Use this for initialization
	void Awake () {
		dist = this.transform.position - character.position;
		// A name containing "1" takes the left half and "2" the right half; a name with neither
		// keeps its rect.
		if(character.name.Contains("1")){
			this.GetComponent<Camera>().targetDisplay = 0;
			this.GetComponent<Camera>().rect = new Rect(0f,0f,0.5f,1f);
		}	
		else if(character.name.Contains("2")){
			this.GetComponent<Camera>().targetDisplay = 0;
			this.GetComponent<Camera>().rect = new Rect(0.5f,0f,0.5f,1f);

		}
	}
	
	void LateUpdate(){
		float x = 0.0f, y = 0.0f;

		if(this.transform.gameObject.name.Contains("Main Camera")){
			x = Input.GetAxis("player1_x_2");
			y = -Input.GetAxis("player1_y_2");
		}
		else{
			x = Input.GetAxis("player2_x_2");
			y = -Input.GetAxis("player2_y_2");
		}

		// Negated stick y changes zoom at up to one unit per second, held within 1 to 2.75.
		zoom -= y * 1.0f * Time.deltaTime;
		
		zoom = zoom < 1.0f? 1.0f:zoom;
		zoom = zoom > 2.75f? 2.75f:zoom;
		
		this.transform.position = Vector3.SmoothDamp(this.transform.position, 
		                                             character.position + dist * zoom + offset, ref cameraVelocity, smoothTime);
	}
}
