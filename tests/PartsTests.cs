/*
 * Checks the single parts of level_1 to 3 one at a time after Game.Load: stick and jump movement,
 * cameras that follow, bouncing and fading props, animator parameters, and the colours of the
 * ProBuilder cube. Inputs are given to Program.Play as name=value pairs, and the tests read
 * Rigidbody velocities, transforms and component fields between Play calls.
 */
using System.Collections.Generic;
using System.Linq;
using ProBuilder2.Common;
using UnityEngine;
using Xunit;

public class PartsTests
{
    [Fact]
    public void SticksPushPlayer1AndPlayer2SkatesWithGripOnTheGroundAndJumps()
    {
        Game.Load("level_1");
        Rigidbody r1 = Game.Get<Rigidbody>("Player1"), r2 = Game.Get<Rigidbody>("Player2");
        PhysicMaterial sphere = r2.GetComponent<SphereCollider>().sharedMaterial;
        Program.Play("player1_x=1 player1_y=1 player2_x=1 *100");
        // The y stick drives Player1 along negative z: after 100 frames the velocity is about (20,
        // 0, -20).
        Assert.InRange(r1.velocity.x, 19.9f, 20.1f);
        Assert.InRange(r1.velocity.z, -20.1f, -19.9f);
        Assert.InRange(r2.velocity.magnitude, 2f, 2.13f);
        Assert.InRange(r2.transform.forward.x, 0.999f, 1f);
        // On the ground, Player2's sphere grips with friction 0.5 and the Average combine.
        Assert.Equal((0.5f, PhysicMaterialCombine.Average), (sphere.dynamicFriction, sphere.frictionCombine));
        GameObject.Find("Floor").GetComponent<BoxCollider>().sharedMaterial.dynamicFriction = 0;
        r2.velocity = new Vector3(0.5f, 0, 0);
        Program.Play("");
        // Even on a floor with no friction, one frame brings Player2's x speed back from 0.5 to
        // about 2.
        Assert.InRange(r2.velocity.x, 1.99f, 2.01f);
        Program.Play("player1_jump=1 player2_jump=1 *3");
        Assert.Equal((3f, 3.8f), (r1.velocity.y, r2.velocity.y));
        // In the air, Player2's friction drops to 0 with the Minimum combine; the two jumps start
        // at y speeds of 3 and 3.8.
        Assert.Equal((0f, PhysicMaterialCombine.Minimum), (sphere.dynamicFriction, sphere.frictionCombine));
    }

    [Fact]
    public void CamerasFollowThePlayers()
    {
        Game.Load("level_1");
        Transform cam = GameObject.Find("Main Camera").transform;
        Program.Play("*50");
        float height = cam.position.y;
        Game.Put("Player1", 8, 6);
        Program.Play("*50");
        Assert.True(cam.position.x > 3.5f && cam.position.y > height + 1);
        Game.Load("level_2");
        Camera left = Camera.main, right = GameObject.Find("Camera 2").GetComponent<Camera>();
        // level_2 splits the screen: the main camera fills the left half, and Camera 2 starts at x
        // = 0.5.
        Assert.Equal((0f, 0.5f, 0.5f), (left.rect.x, left.rect.width, right.rect.x));
        Program.Play("*50");
        float before = left.transform.position.y;
        Program.Play("player1_y_2=1 *100");
        Assert.True(left.transform.position.y > before + 3);
        Game.Load("level_3");
        Game.Put("Player1", 4, 2);
        Program.Play("*150");
        // With Player1 at (4, 2), the camera ends 5 to its +x side at height 8.05 and looks along
        // (-5, -8, 0), back down at the player.
        Assert.True(Vector3.Distance(Camera.main.transform.position, new Vector3(9, 8.05f, 2)) < 0.1f);
        Assert.True(Vector3.Angle(Camera.main.transform.forward, new Vector3(-5, -8, 0)) < 2);
    }

    [Fact]
    public void PropsBounceKeepTheirSpeedDecayAndFlash()
    {
        Game.Load("level_1");
        List<float> heights = new List<float>();
        for (int i = 0; i < 50; i++, heights.Add(GameObject.Find("Bouncer").transform.position.y))
            Program.Play("");
        // Over 50 frames the Bouncer stays between heights 0 and 0.5, within the comparer's
        // tolerance of 0.01.
        Assert.Equal((0f, 0.5f), (heights.Min(), heights.Max()), new Tolerance());
        Rigidbody ball = Game.Get<Rigidbody>("Snowball");
        ball.velocity = new Vector3(0, 0, -7);
        Program.Play("");
        // One frame scales the snowball's speed of 7 down to 1.
        Assert.Equal(1f, ball.velocity.magnitude, 3);
        new GameObject("Leftover").AddComponent<decay>().decayTime = 0.5f;
        flash blinking = new GameObject("Blinker").AddComponent<flash>();
        MeshRenderer mesh = blinking.gameObject.AddComponent<MeshRenderer>();
        Program.Play("");
        blinking.Play(0.5f);
        bool hidden = false;
        for (int i = 0; i < 20; i++, hidden |= !mesh.enabled)
            Program.Play("");
        // During the 20 frames of the 0.5 flash the mesh is hidden at least once. Leftover, with
        // its decay of 0.5, still exists.
        Assert.True(hidden && GameObject.Find("Leftover") != null);
        Program.Play("*10");
        // After 10 more frames the mesh shows again and Leftover is destroyed.
        Assert.True(mesh.enabled && GameObject.Find("Leftover") == null);
    }

    /// <summary>
    /// Compares float pairs within 0.01 on each item, so Equals does not pass on from one pair to
    /// the next.
    /// </summary>
    class Tolerance : IEqualityComparer<(float, float)>
    {
        public bool Equals((float, float) a, (float, float) b) { return System.Math.Abs(a.Item1 - b.Item1) < 0.01f && System.Math.Abs(a.Item2 - b.Item2) < 0.01f; }
        /// <summary>
        /// A constant hash makes every pair reach Equals, since near-equal pairs could otherwise
        /// hash differently.
        /// </summary>
        public int GetHashCode((float, float) a) { return 0; }
    }

    [Fact]
    public void AnimateControllerSetsTheAnimatorsParameters()
    {
        Game.Load("level_1");
        GameObject hero = new GameObject("Hero");
        Animator animator = hero.AddComponent<Animator>();
        AnimateController control = hero.AddComponent<AnimateController>();
        Program.Play("");
        List<int> states = new List<int>();
        foreach (System.Action step in new System.Action[] { control.Walk, control.Run, control.Skate, control.Stand })
        {
            step();
            states.Add(animator.GetInteger("walkState"));
        }
        control.Jump();
        control.Push();
        // Walk, Run, Skate and Stand set walkState to 1, 2, 3 and 0.
        Assert.Equal(("1 2 3 0", true, true), (string.Join(" ", states), animator.GetBool("jump"), animator.GetBool("push")));
        control.Endjump();
        control.Endpush();
        Assert.Equal((false, false), (animator.GetBool("jump"), animator.GetBool("push")));
    }

    [Fact]
    public void HueCubeGivesTheEightCornersEvenlySpacedHues()
    {
        Game.Load("level_1");
        pb_Object cube = Object.FindObjectOfType<pb_Object>();
        // Every group of vertices that share a corner must carry one single colour.
        Assert.All(cube.sharedIndices, corner => Assert.Single(corner.array.Select(v => cube.colors[v]).Distinct()));
        string[] hues = cube.sharedIndices.Select(corner => cube.colors[corner.array[0]]).Select(c => $"{c.r:0.00} {c.g:0.00} {c.b:0.00}").ToArray();
        // The corners appear in the order the generator first places them. Their hues are 360 / 8
        // = 45 degrees apart: for example, 45 degrees gives 1, 0.75, 0 and 90 degrees gives 0.5,
        // 1, 0.
        Assert.Equal(new[] { "1.00 0.00 0.00", "1.00 0.75 0.00", "0.50 1.00 0.00", "0.00 1.00 0.25", "0.00 1.00 1.00", "0.00 0.25 1.00", "0.50 0.00 1.00", "1.00 0.00 0.75" }, hues);
    }
}
