/*
 * A cup that uses up a matching player's fire to light itself once. The player loses the fire,
 * lighten latches, the sound plays and light_FX is shown. Sides match as in the fire cup: red
 * serves the player whose isPlayer2 is false.
 */
using UnityEngine;

public class gate_key_fire_cup : MonoBehaviour
{
    public bool lighten = false;
    public GameObject light_FX;
    public AudioSource audioSource;

    public bool is_red = true;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        // Once the cup is lit, every later touch is ignored.
        if (lighten)
            return;
        if (col.gameObject.name.Contains("Player") == true)
        {
            if (col.gameObject.GetComponent<player_controller>() == null)
                return;
            bool player2 = col.gameObject.GetComponent<player_controller>().isPlayer2;
            bool player_fire = col.gameObject.GetComponent<player_controller>().hasFire;
            // Rejects the other side's player and any player without fire, so a touch with no fire
            // leaves the cup unlit.
            if ((player2 == true && is_red == true) || (player2 == false && is_red == false) || (!player_fire))
                return;
            // The player's fire is spent here.
            col.gameObject.GetComponent<player_controller>().SetFire(false);
            lighten = true;
            audioSource.Play();
            light_FX.SetActive(true);
        }

        // The same steps run for a capsule-named collider, reading the controller on its parent.
        // This point is reached only if the block above did not return.
        if (col.gameObject.name.Contains("Capsule_body") == true || col.gameObject.name.Contains("Capsule") == true)
        {
            if (col.gameObject.transform.parent.GetComponent<player_controller>() == null)
                return;
            bool player2 = col.gameObject.transform.parent.GetComponent<player_controller>().isPlayer2;
            bool player_fire = col.gameObject.transform.parent.GetComponent<player_controller>().hasFire;
            if ((player2 == true && is_red == true) || (player2 == false && is_red == false) || !player_fire)
                return;
            col.gameObject.transform.parent.GetComponent<player_controller>().SetFire(false);
            lighten = true;
            audioSource.Play();
            light_FX.SetActive(true);
        }
    }
}
