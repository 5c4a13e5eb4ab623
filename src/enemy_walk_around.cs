/*
 * Drives a ghost that patrols a looped list of waypoints and reacts to players through its
 * trigger. Each FixedUpdate first runs the state logic and then steers and moves toward the next
 * waypoint at real_speed. Setting real_speed to zero therefore halts the ghost while it keeps
 * steering. A player with fire kills it: the body parts are blown apart, and after four seconds
 * they are pulled back while the speed ramps up again. A player without fire confuses it, and it
 * spins for two seconds.
 */
using UnityEngine;

public class enemy_walk_around : MonoBehaviour
{
    public Transform[] waypoints;
    public enum ghost_state { Alive, Confused, Dead, Reviving };
    public Transform[] BodyParts;
    /// <summary>
    /// Start fills these with each BodyParts entry's local position and Euler angles at the same
    /// index, and Reviving restores the parts to them.
    /// </summary>
    private Vector3[] BodyParts_Initial_Position;
    private Vector3[] BodyParts_Initial_Rotation;

    public ghost_state state = ghost_state.Alive;
    public float speed = 1f;
    /// <summary>
    /// This is the speed actually used to move, while speed is the target it returns to. It is zero
    /// while Dead or Confused.
    /// </summary>
    private float real_speed = 1f;
    public GameObject eye_1, eye_2;
    public GameObject deathFXPrefab;
    private float confuse_start;
    private float death_time;
    private float confusing_time;

    /// <summary>
    /// Set when a waypoint is reached. While it is set the ghost only turns, and it moves again
    /// once it faces within 90 degrees of the next waypoint.
    /// </summary>
    bool turning = false;
    /// <summary>
    /// Index of the last waypoint reached. The ghost heads for the one after it and wraps to 0
    /// after the last.
    /// </summary>
    int current_waypoint = -1;
    /// <summary>
    /// Eyes and trigger collider are switched together, but only the true case touches the spinner.
    /// </summary>
    void setEyeEnabled(bool flag)
    {
        if (flag)
        {
            GetComponent<spinner>().activated = true;
        }
        setColliderState(flag);
        eye_1.SetActive(flag);
        eye_2.SetActive(flag);
    }

    void startConfusing()
    {
        real_speed = 0;
        confuse_start = Time.time;
        state = ghost_state.Confused;
    }
    void setColliderState(bool flag)
    {
        GetComponent<CapsuleCollider>().enabled = flag;
    }
    void Start()
    {
        real_speed = speed;
        // These arrays are built before the waypoint check because Reviving reads them even when
        // there are no waypoints.
        BodyParts_Initial_Position = new Vector3[BodyParts.Length];
        BodyParts_Initial_Rotation = new Vector3[BodyParts.Length];
        for (int i = 0; i < BodyParts.Length; ++i)
        {
            BodyParts_Initial_Position[i] = BodyParts[i].localPosition;
            BodyParts_Initial_Rotation[i] = BodyParts[i].localEulerAngles;
        }
        current_waypoint = 0;
        if (waypoints.Length == 0)
            return;
        // Snapping to the first waypoint makes waypoints[1] the first target, or waypoints[0]
        // again when there is only one.
        transform.position = waypoints[0].position;
        current_waypoint = 0;
    }
    void StartRevive()
    {
        state = ghost_state.Reviving;
        // Kinematic rigidbodies are not moved by physics, so Reviving can place the parts
        // directly.
        Rigidbody[] rb = transform.gameObject.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody r in rb)
        {
            r.isKinematic = true;
        }
        ParticleSystem[] ps = transform.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem p in ps)
        {
            p.Play();
        }
    }
    void Reviving()
    {
        accelerate();
        for (int i = 0; i < BodyParts.Length; ++i)
        {
            float dist = Vector3.Distance(BodyParts[i].transform.localPosition, BodyParts_Initial_Position[i]);
            // Parts more than 10 units from home swing back at 3 radians per second, and others at
            // 1.4. The length changes by at most 4 units per second.
            float adjustment = dist > 10 ? 3f : 1.4f;

            // The local position is treated as a vector from the parent's origin, so each part
            // arcs back around that origin rather than sliding in a straight line.
            BodyParts[i].transform.localPosition = Vector3.RotateTowards(BodyParts[i].transform.localPosition, BodyParts_Initial_Position[i], adjustment * Time.fixedDeltaTime, 4f * Time.fixedDeltaTime);
            BodyParts[i].transform.localEulerAngles = BodyParts_Initial_Rotation[i];
        }
    }
    void RevivingFinished()
    {

    }

    void accelerate()
    {
        // Adds 0.01 per fixed step, so going from 0 to a speed of 1 takes about 100 steps. The
        // step that finds real_speed at or above speed sets Alive.
        if (real_speed < speed)
        {
            real_speed += 0.01f;
        }
        else
            state = ghost_state.Alive;
        // Eyes and collider come back once speed passes 0.7, before the ghost is fully Alive. With
        // a speed at or below 0.7 they come back when it is Alive.
        if(real_speed > 0.7f || state == ghost_state.Alive)
        {
            setEyeEnabled(true);
        }
    }
    void OnKilled(Collider col)
    {
        GameObject fx = Instantiate(deathFXPrefab) as GameObject;
        fx.transform.position = transform.position;
        setEyeEnabled(false);
        real_speed = 0;
        state = ghost_state.Dead;
        // Every child rigidbody is handed to physics and pushed with force 420 away from the
        // player's position, within a radius of 2.
        Rigidbody[] rb = transform.gameObject.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody r in rb)
        {
            r.isKinematic = false;
            r.AddExplosionForce(420f, col.gameObject.transform.position, 2.0f);
        }
        ParticleSystem[] ps = transform.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem p in ps)
        {
            p.Stop();
        }
    }
    void OnTriggerEnter(Collider col)
    {
        // A player carrying fire kills an Alive ghost; one without fire confuses it.
        if (state != ghost_state.Alive || !col.gameObject.name.Contains("Player") || col.gameObject.GetComponent<player_controller>() == null)
            return;
        if (col.gameObject.GetComponent<player_controller>().hasFire)
            OnKilled(col);
        else
            startConfusing();
    }
    void FixedUpdate()
    {
        if (state == ghost_state.Confused)
        {
            // The spin slows linearly, at 1560 × (2 − elapsed) degrees per second: 3120 at the
            // start, 1560 after one second and 0 at two.
            transform.Rotate(Vector3.up, 1560f * (2f - Time.time + confuse_start) * Time.fixedDeltaTime);
            if (Time.time - confuse_start > 2)
            {
                // The ghost returns at full speed at once, without the ramp used after death.
                state = ghost_state.Alive;
                GetComponent<spinner>().activated = true;
                real_speed = speed;
            }
        }
        else if (state == ghost_state.Dead)
        {
            // Dead lasts just over 4 seconds of fixed steps, and the timer is reset for the next
            // death.
            death_time += Time.fixedDeltaTime;
            if (death_time > 4f)
            {
                StartRevive();
                death_time = 0;
            }
        }
        else if (state == ghost_state.Reviving)
        {
            Reviving();
        }
        if (waypoints.Length == 0)
            return;
        int next_waypoint;
        if (current_waypoint == waypoints.Length - 1)
        {
            next_waypoint = 0;
        }
        else
        {
            next_waypoint = current_waypoint + 1;
        }
        // The ghost turns at most 3.5 radians per second, and a dead ghost keeps its facing.
        if(state != ghost_state.Dead)
            transform.forward = Vector3.RotateTowards(transform.forward, (waypoints[next_waypoint].position - transform.position).normalized, 3.5f * Time.fixedDeltaTime, 1);

        if (turning)
        {
            if (Vector3.Angle(transform.forward, waypoints[next_waypoint].position - transform.position) < 90)
            {
                turning = false;
            }
        }
        else
        {
            transform.position += (waypoints[next_waypoint].position - transform.position).normalized * real_speed * Time.fixedDeltaTime;
        }
        // Within 0.1 units the waypoint counts as reached and becomes current, and the ghost then
        // pauses to turn toward the following one.
        if (Vector3.Distance(transform.position, waypoints[next_waypoint].position) < .1f)
        {
            current_waypoint = next_waypoint;
            turning = true;
        }
    }
}
