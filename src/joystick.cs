/*
 * Drives two Rigidbodies from two players' input axes. r1 gets a plain force and upward speed on
 * jump. r2 is steered by the result of a short downward raycast, which decides both whether it is
 * grounded and how grippy the surface below it is. The raycast also switches friction on r2's
 * material, and r2's jumps are spaced by last_jump.
 */
using UnityEngine;

public class joystick : MonoBehaviour {

    public Rigidbody r1;
    public Rigidbody r2;

    float last_jump;

	// Use this for initialization
	void Start () {
	    
	}

    /// <summary>
    /// Maps an axis value to -1, 0 or 1 with a 0.1 dead zone; for example, 0.05 gives 0 and -0.3
    /// gives -1.
    /// </summary>
    float binarize(float f)
    {
        if (f > 0.1f)
        {
            return 1;
        }
        else if (f < -0.1f)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
	
	// Update is called once per frame
	void Update () {
        float x1 = Input.GetAxis("player1_x");
        float y1 = Input.GetAxis("player1_y");
        float x2 = Input.GetAxis("player2_x");
        float y2 = Input.GetAxis("player2_y");

        float j1 = Input.GetAxis("player1_jump");
        float j2 = Input.GetAxis("player2_jump");

        r1.AddForce(new Vector3(x1, 0, -y1) * 10);
        
        Vector3 dir = new Vector3(x2, 0, -y2);
        RaycastHit hit = new RaycastHit();
        // The ray reaches only 0.101 units below r2's position, so cast is true only when a
        // collider lies within that distance under r2's pivot.
        bool cast = Physics.Raycast(r2.transform.position, -Vector3.up, out hit, 0.101f);
        if (cast)
        {
            // Writing to sharedMaterial changes the material asset itself, so every collider using
            // that material sees the new friction.
            r2.GetComponent<SphereCollider>().sharedMaterial.frictionCombine = PhysicMaterialCombine.Average;
            r2.GetComponent<SphereCollider>().sharedMaterial.staticFriction = 0.5f;
            r2.GetComponent<SphereCollider>().sharedMaterial.dynamicFriction = 0.5f;
        }
        else
        {
            r2.GetComponent<SphereCollider>().sharedMaterial.staticFriction = 0.0f; 
            r2.GetComponent<SphereCollider>().sharedMaterial.frictionCombine = PhysicMaterialCombine.Minimum;
            r2.GetComponent<SphereCollider>().sharedMaterial.dynamicFriction = 0.0f;
        }
        

        if (cast)
        {
            // Surfaces with dynamic friction above 0.1 count as grippy. On them r2 turns quickly
            // toward the stick direction, and its horizontal speed is capped at 2 while vertical
            // speed is kept. For example, a horizontal velocity of (3,0,4), length 5, is rescaled
            // to (1.2,0,1.6).
            if (cast && hit.collider.sharedMaterial != null && hit.collider.sharedMaterial.dynamicFriction > 0.1f)
            {
                r2.transform.forward = Vector3.RotateTowards(r2.transform.forward, dir, 14 * Time.deltaTime, 0);

                if ((r2.velocity - r2.velocity.y * Vector3.up).magnitude > 2)
                {
                    float vertical_speed = r2.velocity.y;
                    Vector3 horizontal_velocity = new Vector3(r2.velocity.x, 0, r2.velocity.z);
                    horizontal_velocity = horizontal_velocity.normalized * 2;
                    r2.velocity = horizontal_velocity + vertical_speed * Vector3.up;
                }

                r2.AddForce(new Vector3(x2, 0, -y2) * 6);
            }
            else if ( cast && hit.collider.sharedMaterial != null)
            {
                r2.transform.forward = Vector3.RotateTowards(r2.transform.forward, dir, 4 * Time.deltaTime, 0);
                float vertical_speed = r2.velocity.y;
                var horizontal_velocity = new Vector3(r2.velocity.x, 0, r2.velocity.z);
                r2.velocity = r2.transform.forward * Mathf.Max(horizontal_velocity.magnitude, 2) + vertical_speed * Vector3.up;
            }
        }


        if (j1 > 0.1f)
        {
            r1.velocity += Vector3.up * 1;
        }

        
        if (j2 > 0.1f)
        {
            // A jump needs ground under r2 and at least 0.25 s since the previous jump. It sets
            // vertical speed to 3.8 and keeps the horizontal speed.
            if (cast && (Time.time - last_jump > 0.25f))
            {
                last_jump = Time.time;
                print(Time.time);

                if (hit.collider.sharedMaterial != null && hit.collider.sharedMaterial.dynamicFriction > 0.1f)
                {
                    r2.velocity = new Vector3(r2.velocity.x, 3.8f, r2.velocity.z);
                }
                else
                {
                    r2.velocity = new Vector3(r2.velocity.x, 3.8f, r2.velocity.z);
                }
            }
        }
    }
}
