/*
 * Opens a gate once both fire cups report lighten. Each physics step checks the two cups, and flag
 * makes the sound, door removal and trigger enabling happen only once.
 */
using UnityEngine;

public class gate_key_controller : MonoBehaviour {

    public GameObject DoorBody;
    public gate_key_fire_cup RedCup;
    public AudioSource soundFX;
    public gate_key_fire_cup BlueCup;
    public GameObject cube_trigger;
    public bool flag = true;

	public void FixedUpdate () {

        if (RedCup.lighten && BlueCup.lighten && flag)
        {
            OpenGate();
            flag = false;
        }
    }

    public void OpenGate()
    {
        soundFX.Play();
        DoorBody.SetActive(false);
        cube_trigger.SetActive(true);
    }
}
