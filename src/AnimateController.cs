/*
 * Drives the Animator on the same GameObject through an integer walkState (0 stand, 1 walk, 2 run,
 * 3 skate) and two bools, jump and push, each set and cleared by a matching pair of methods. Every
 * call also copies the value into a private field, and Start must run first so that animator is
 * assigned.
 */
using UnityEngine;

public class AnimateController : MonoBehaviour {

    private Animator animator;
    private int state;
    bool jump;
    bool push;

	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
        state = 0;
        jump = false;
        push = false;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Stand()
    {
        animator.SetInteger("walkState", 0);
        state = 0;
    }

    public void Walk()
    {
        animator.SetInteger("walkState", 1);
        state = 1;
    }

    public void Run()
    {
        animator.SetInteger("walkState", 2);
        state = 2;
    }

    public void Skate()
    {
        animator.SetInteger("walkState", 3);
        state = 3;
    }

    public void Jump()
    {
        animator.SetBool("jump", true);
        jump = true;
    }

    public void Endjump()
    {
        animator.SetBool("jump", false);
        jump = false;
    }

    public void Push()
    {
        animator.SetBool("push", true);
        push = true;
    }

    public void Endpush()
    {
        animator.SetBool("push", false);
        push = false;
    }
}
