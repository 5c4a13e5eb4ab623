/*
 * Gives fire to a player who enters this cup's trigger, as long as the cup is activated and
 * matches the player's side. A red cup serves only the player whose isPlayer2 is false, and any
 * other cup serves only player 2.
 */
using UnityEngine;

public class fire_cup : MonoBehaviour
{

    public AudioSource soundFX;
    public bool activated = true;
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
        if (!activated)
            return;
        if (col.gameObject.name.Contains("Player") == true)
        {
            // A return here or below ends the whole method, so the capsule check after this block
            // is skipped.
            if (col.gameObject.GetComponent<player_controller>() == null)
                return;
            bool player2 = col.gameObject.GetComponent<player_controller>().isPlayer2;
            // Wrong side: a red cup touched by player 2, for example, gives nothing.
            if ((player2 == true && is_red == true) || (player2 == false && is_red == false))
                return;
            // The sound plays only when the player had no fire, but SetFire(true) runs either way.
            if (col.gameObject.GetComponent<player_controller>().hasFire == false)
                soundFX.Play();
            col.gameObject.GetComponent<player_controller>().SetFire(true);
        }

        // A second path for colliders named as capsules, whose parent holds the player_controller; a
        // collider whose name matches both runs both blocks.
        if (col.gameObject.name.Contains("Capsule_body") == true || col.gameObject.name.Contains("Capsule") == true)
        {
            if (col.gameObject.transform.parent.GetComponent<player_controller>() == null)
                return;
            bool player2 = col.gameObject.transform.parent.GetComponent<player_controller>().isPlayer2;
            if ((player2 == true && is_red == true) || (player2 == false && is_red == false))
                return;
            if (col.gameObject.transform.parent.GetComponent<player_controller>().hasFire == false)
                soundFX.Play();
            col.gameObject.transform.parent.GetComponent<player_controller>().SetFire(true);
        }

    }
}
