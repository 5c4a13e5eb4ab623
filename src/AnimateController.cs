using UnityEngine;

/// <summary>
/// Drives the Animator parameters. walkState 0 to 3 is stand, walk, run and skate; jump and push
/// are bools. The fields mirror the last values sent.
/// </summary>
public class AnimateController : MonoBehaviour {

    private Animator anitor;
    private int state;
    bool jump;
    bool push;

	// Use this for initialization
	void Start () {
        anitor = GetComponent<Animator>();
        state = 0;
        jump = false;
        push = false;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Stand()
    {
        anitor.SetInteger("walkState", 0);
        state = 0;
    }

    public void Walk()
    {
        anitor.SetInteger("walkState", 1);
        state = 1;
    }

    public void Run()
    {
        anitor.SetInteger("walkState", 2);
        state = 2;
    }

    public void Skate()
    {
        anitor.SetInteger("walkState", 3);
        state = 3;
    }

    public void Jump()
    {
        anitor.SetBool("jump", true);
        jump = true;
    }

    public void Endjump()
    {
        anitor.SetBool("jump", false);
        jump = false;
    }

    public void Push()
    {
        anitor.SetBool("push", true);
        push = true;
    }

    public void Endpush()
    {
        anitor.SetBool("push", false);
        push = false;
    }
}
