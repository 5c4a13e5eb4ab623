/*
 * Keeps the camera trailing a point between two characters. Awake records the camera's
 * displacement from that point and its unit direction. Each Update recomputes the point,
 * ScrollView rescales the direction by the characters' separation, and the camera is smoothed
 * toward point plus displacement plus that scaled direction.
 */
using UnityEngine;

public class camera_follow : MonoBehaviour {
	public Transform character1;
	public Transform character2;

	Camera mainCamera;
	Vector3 cameraVelocity = Vector3.zero;
	public float smoothTime = .01f;
	public float scrollSpeed = .005f;

	public float minScroll = 2;
	public float maxScroll = 12;
	public float scrollTimes = 3.5f;
	public float distance;


	Vector3 midPos;
	Vector3 dist;
	Vector3 offset;
	float playerDistance;
	// Use this for initialization
	void Awake () {
		mainCamera = Camera.main;
		midPos = (character1.position + character2.position) / 2.0f;
		// X and y are averaged, but z gives two thirds weight to the character with the smaller z:
		// with z values 3 and 0, the point's z is about 1.
		midPos = new Vector3(character1.position.x * .5f + character2.position.x * .5f, 
		                     character1.position.y * .5f + character2.position.y * .5f, 
		                     	character1.position.z > character2.position.z?
		                     		character1.position.z * .333f + character2.position.z * .666f:
		                     		character1.position.z * .666f + character2.position.z * .333f);

		dist = this.transform.position - midPos;
		offset = (this.transform.position - midPos).normalized;
	}
	
	// Update is called once per frame
	void Update () {
		midPos = (character1.position + character2.position) / 2.0f;
		midPos = new Vector3(character1.position.x * .5f + character2.position.x * .5f, 
		                     character1.position.y * .5f + character2.position.y * .5f, 
		                     	character1.position.z > character2.position.z?
		                     		character1.position.z * .333f + character2.position.z * .666f:
		                     		character1.position.z * .666f + character2.position.z * .333f);




		ScrollView();
		
		this.transform.position = Vector3.SmoothDamp(this.transform.position, 
		                                             midPos + dist + offset, ref cameraVelocity, smoothTime);
	}



	//Dynamically scroll the screen with distance between players/camera
	void ScrollView(){
		playerDistance = (character1.position - character2.position).magnitude;

		// The upper bound grows with separation and is held within minScroll and maxScroll; 14
		// units apart with scrollTimes 3.5 gives 4.
		float max = Mathf.Min(maxScroll, playerDistance / scrollTimes);
		max = Mathf.Max(max, minScroll);
		distance = offset.magnitude;
		// This term is 0.5 at one unit apart and 50 at two, so beyond that the clamp usually
		// settles distance at the bound.
		distance += Mathf.Pow(100f,playerDistance) * scrollSpeed;
		distance = Mathf.Clamp(distance, minScroll, max);
		offset = offset.normalized * distance * 2f;
	}
}
