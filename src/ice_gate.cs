/*
 * Once both triggers are active, the gate slides along its negative up axis at 3 units per second
 * for about one second, then destroys itself. close keeps the start time from being reset.
 */
using UnityEngine;

public class ice_gate : MonoBehaviour {

    public trigger t1;
    public trigger t2;
    float time;
    public bool close = true;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (t1.active && t2.active && close)
        {
            close = false;
            time = Time.time;
        }

        if (!close)
        {
            if (Time.time - time > 1)
                Destroy(gameObject);
            else
                transform.position -= transform.up * Time.deltaTime * 3;
        }
	}
}
