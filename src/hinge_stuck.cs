/*
 * Locks or frees this object's Rigidbody each frame, following whether the linked trigger is
 * active, and copies that state into e.
 */
using UnityEngine;

public class hinge_stuck : MonoBehaviour {

    public trigger tr;

    public bool e;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        e = tr.active;

        // While the trigger is active, every position and rotation axis is frozen. Otherwise all
        // constraints are cleared, which also drops any freezes set on the Rigidbody beforehand.
        if (tr.active)
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX |
                                                     RigidbodyConstraints.FreezePositionY |
                                                     RigidbodyConstraints.FreezePositionZ |
                                                     RigidbodyConstraints.FreezeRotationX |
                                                     RigidbodyConstraints.FreezeRotationY |
                                                     RigidbodyConstraints.FreezeRotationZ;
        }
        else
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }

	}
}
