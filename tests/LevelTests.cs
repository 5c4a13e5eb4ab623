/*
 * Plays whole levels through the host: Game.Load builds a scene with an empty save folder and
 * cleared ApplicationModel counters, then Program.Play runs frames with the given input. Between
 * frames the tests move players with Game.Put, so triggers fire on the next Play. They check scene
 * objects, ApplicationModel values, Scenes.Describe and the saved levels file. ApplicationModel
 * and the scene are shared statics, which is why Game.cs turns off parallel tests; each test must
 * call Game.Load before Put or Get.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    static player_controller Player(string name) { return Game.Get<player_controller>(name); }
    /// <summary>
    /// Gives each saved level as (stars, unlocked), in file order, so one array literal states the
    /// whole save.
    /// </summary>
    static (int, bool)[] Saved() { return LevelSystem.LoadLevels().Select(l => (l.Star, l.UnLock)).ToArray(); }

    [Fact]
    public void LastCheckpointClearsAndStartSavesTheStarsThenTheNextLevelLoads()
    {
        Game.Load("level_1");
        level_logic logic = Object.FindObjectOfType<level_logic>();
        // By now the mask's fade at the start of the level has ended, so its alpha reads 0.
        Program.Play("*125");
        Assert.Equal(0f, logic.level_mask.canvasRenderer.GetAlpha());
        // Opening the gate directly and putting Player2 on the last checkpoint skips the puzzle.
        // The stars set here are the ones that get saved, shown as (2, true) below.
        Game.Get<gate_key_controller>("FireGate").OpenGate();
        Game.Put("Player2", 13, -2);
        ApplicationModel.current_star = 2;
        Program.Play("*2");
        Assert.Equal(("Level Clear! Press <Start> to play next level.", Color.red, 1f), (logic.levelText.text, logic.levelText.color, logic.levelText.canvasRenderer.GetAlpha()));
        // Start brings the mask back to alpha 1 but does not change scene yet; the next scene
        // loads only after the extra frames below.
        Program.Play("player1_start=1 *52");
        Assert.Equal(("level_1", 1f), (Engine.scene, logic.level_mask.canvasRenderer.GetAlpha()));
        Program.Play("*80");
        Assert.Equal("level_2", Engine.scene);
        // Level 1 keeps 2 stars, level 2 becomes unlocked with 0, and level 3 stays locked.
        Assert.Equal(new[] { (2, true), (0, true), (0, false) }, Saved());
    }

    [Fact]
    public void EscapeLeavesAndShiftF10ClearsTheLastLevelUnlockingNothing()
    {
        Game.Load("level_2");
        Program.Play("Escape");
        // The empty frame is needed because the title scene is not active yet on the frame that
        // reads Escape.
        Program.Play("");
        Assert.Equal("_title", Engine.scene);
        // level: 2 picks the third entry of the saved file, which is where the single star shows
        // up below.
        Game.Load("level_3", level: 2);
        ApplicationModel.current_star = 1;
        Program.Play("RightShift F10");
        Program.Play("");
        Assert.StartsWith("_title [Level 2 grey eee] [Level 3 grey fee] [bbb]", Scenes.Describe());
        // Clearing the last level stores its star but leaves its entry locked and unlocks no other
        // level.
        Assert.Equal(new[] { (0, true), (0, false), (1, false) }, Saved());
    }

    [Fact]
    public void CheckpointsLightUpAndADeadPlayerComesBackAtTheMostRecent()
    {
        Game.Load("level_1");
        // Touching Checkpoint1 lights its spotlight and starts its particles. The hazard at x =
        // -16 then kills the player.
        Game.Put("Player1", 8.5f, 0);
        Program.Play("");
        Assert.True(GameObject.Find("Checkpoint1").transform.Find("Spotlight").GetComponent<Light>().enabled);
        Assert.True(GameObject.Find("Checkpoint1").transform.Find("p1").GetComponent<ParticleSystem>().isPlaying);
        Game.Put("Player1", -16, 0);
        Program.Play("");
        // The player comes back at z = -1, not at the z = 0 where the checkpoint was touched, so
        // the respawn point comes from the checkpoint rather than from the player.
        Assert.Equal((8.5f, -1f, 1), (Player("Player1").transform.position.x, Player("Player1").transform.position.z, ApplicationModel.death));
    }

    [Fact]
    public void WithNoCheckpointReachedTheFirstIsTheRespawnPoint()
    {
        // No scene is loaded and no checkpoint is reached, so MostRecentCheckpoint falls back to
        // index 0.
        level_logic logic = new GameObject("logic").AddComponent<level_logic>();
        logic.checkpoints = new[] { new GameObject("a").AddComponent<checkpoint>(), new GameObject("b").AddComponent<checkpoint>() };
        Assert.Same(logic.checkpoints[0], logic.MostRecentCheckpoint());
    }

    [Fact]
    public void HazardsKillAndStopPlayersAndFlaggedSnowballsAndBloodDropsGo()
    {
        Game.Load("level_1");
        // The velocity is set first so that the assertion shows the hazard setting it to zero.
        Player("Player1").GetComponent<Rigidbody>().velocity = new Vector3(5, 0, 0);
        Game.Put("Player1", -16, 0);
        Program.Play("");
        Assert.Equal((0f, 1), (Player("Player1").GetComponent<Rigidbody>().velocity.magnitude, ApplicationModel.death));
        Game.Put("Player2", -20, 11.5f);
        Program.Play("");
        // ApplicationModel.death counts deaths of both players together: 1 after Player1, 2 after
        // Player2.
        Assert.Equal((0f, 2), (Player("Player2").transform.position.x, ApplicationModel.death));
        custom_snowball ball = Game.Get<custom_snowball>("Snowball");
        Game.Put("Snowball", -16, 0);
        Program.Play("");
        // At -16, 0 the snowball is only flagged. The hazard at -2, 2 then removes it and the
        // blood drop, and spawns the burst.
        Assert.True(ball.belowLOD);
        Game.Put("Snowball", -2, 2);
        Program.Play("");
        Assert.Null(GameObject.Find("Snowball"));
        Assert.Null(GameObject.Find("BloodDrop"));
        Assert.NotNull(GameObject.Find("SnowBurst(Clone)"));
        // Reloading restores the snowball, so the second hazard is tested on its own.
        Game.Load("level_1");
        Game.Put("Snowball", -20, -15.5f);
        Program.Play("");
        Assert.Null(GameObject.Find("Snowball"));
    }

    [Fact]
    public void ACoinIsTakenOnceAndGoesAfterTwoSeconds()
    {
        Game.Load("level_1");
        Game.Put("Player1", 3, 0);
        Program.Play("");
        Game.Put("Player1", 0, 0);
        Program.Play("");
        Game.Put("Player1", 3, 0);
        // Leaving the coin and touching it again adds no second star.
        Program.Play("");
        Assert.Equal(1, ApplicationModel.current_star);
        Assert.EndsWith("-Coin1", Scenes.Describe());
        Assert.NotNull(GameObject.Find("CoinFX(Clone)"));
        Program.Play("*95");
        Assert.NotNull(GameObject.Find("Coin1"));
        Program.Play("*8");
        // The coin still exists after 95 more frames and is gone 8 frames later, so it is removed
        // between those two checks.
        Assert.Null(GameObject.Find("Coin1"));
    }

    [Fact]
    public void FireComesOnlyFromTheOtherColourAndDestroyFirePutsItOut()
    {
        Game.Load("level_1");
        Game.Put("Player1", 7, -2);
        Program.Play("");
        // At 7, -2 Player1 gets no fire; the source at 7, 0 gives it fire.
        Assert.False(Player("Player1").hasFire);
        Game.Put("Player1", 7, 0);
        Program.Play("");
        Assert.True(Player("Player1").hasFire);
        Assert.NotNull(GameObject.Find("Player1Fire"));
        Game.Put("Player1", -13, 0);
        Program.Play("");
        Assert.Null(GameObject.Find("Player1Fire"));
    }

    [Fact]
    public void GateCupsTakeTheRightPlayersFireAndTheDoorOpensOnce()
    {
        Game.Load("level_1");
        Game.Put("Player1", 10, 0);
        Program.Play("");
        // Player1 brings no fire to the red cup at 10, 0, so no flame lights.
        Assert.Null(GameObject.Find("RedGateFlame"));
        Game.Put("Player1", 7, 0);
        Game.Put("Player2", 10, 0);
        Program.Play("");
        Game.Put("Player1", 10, 0);
        Game.Put("Player2", 7, -2);
        Program.Play("");
        Assert.False(Player("Player1").hasFire);
        // Player1 gives its fire to the red cup and loses it. Player2 picks up its own fire at 7,
        // -2 and takes it to the blue cup at 10, -2 below.
        Assert.EndsWith("+RedGateFlame", Scenes.Describe());
        Game.Put("Player2", 10, -2);
        Program.Play("*2");
        Assert.EndsWith("+LevelEnd +RedGateFlame +BlueGateFlame -DoorBody", Scenes.Describe());
        gate_key_controller gate = Game.Get<gate_key_controller>("FireGate");
        gate.DoorBody.SetActive(true);
        Program.Play("");
        // The door body set active again stays active, so the door is opened only once.
        Assert.True(gate.DoorBody.activeSelf);
    }

    [Fact]
    public void PlatesFreezeTheHingeWhilePressedAndSinkTheIceGateWhenBothAre()
    {
        Game.Load("level_1");
        Rigidbody hinge = Game.Get<Rigidbody>("Hinge");
        Game.Put("Player1", -3, 0);
        Program.Play("");
        // The hinge is frozen on every axis while the plate at -3, 0 is pressed, and it is freed
        // once Player1 steps off.
        Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ
            | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ, hinge.constraints);
        Game.Put("Player1", 0, 0);
        Program.Play("");
        Assert.Equal(RigidbodyConstraints.None, hinge.constraints);
        Transform ice = GameObject.Find("IceGate").transform;
        Game.Put("Player1", -3, 0);
        Game.Put("Player2", -3, -2);
        Program.Play("*10");
        // With both plates pressed, the ice gate sinks within 10 frames and is destroyed within 45
        // more.
        Assert.True(ice.position.y < 0.6f);
        Program.Play("*45");
        Assert.Null(GameObject.Find("IceGate"));
    }

    [Fact]
    public void TheGhostPatrolsIsConfusedWithoutFireAndDiesAndRevivesWithFire()
    {
        Game.Load("level_1");
        enemy_walk_around ghost = Object.FindObjectOfType<enemy_walk_around>();
        float farthest = 0;
        // farthest starts at 0 and keeps the smallest x after each frame. The ghost must pass x =
        // -10.9 and then come back to the right of -8.5.
        for (int i = 0; i < 330; i++, farthest = Mathf.Min(farthest, ghost.transform.position.x))
            Program.Play("");
        Assert.True(farthest < -10.9f && ghost.transform.position.x > -8.5f);
        Game.Put("Player2", ghost.transform.position.x, ghost.transform.position.z);
        Program.Play("");
        // Touching the ghost without fire confuses it; 101 frames later it is alive again.
        Assert.Equal(enemy_walk_around.ghost_state.Confused, ghost.state);
        Program.Play("*101");
        Assert.Equal(enemy_walk_around.ghost_state.Alive, ghost.state);
        Game.Put("Player1", 7, 0);
        Program.Play("");
        Game.Put("Player1", ghost.transform.position.x, ghost.transform.position.z);
        Program.Play("");
        // Player1 takes fire at 7, 0 and then kills the ghost.
        Assert.Equal(enemy_walk_around.ghost_state.Dead, ghost.state);
        Assert.Null(GameObject.Find("Eye1"));
        Assert.NotNull(GameObject.Find("GhostBurst(Clone)"));
        Program.Play("*202");
        Assert.Equal(enemy_walk_around.ghost_state.Reviving, ghost.state);
        Program.Play("*100");
        Vector3 at = ghost.transform.position;
        Program.Play("*20");
        Assert.Equal(enemy_walk_around.ghost_state.Alive, ghost.state);
        Assert.NotNull(GameObject.Find("Eye1"));
        // Between these checks the revived ghost has moved more than 0.3.
        Assert.True(Vector3.Distance(at, ghost.transform.position) > 0.3f);
        // With the slower speed, the ghost is killed again and the player is moved away. After 300
        // frames the eye and the capsule collider must both be back.
        ghost.speed = 0.5f;
        Game.Put("Player1", 7, 0);
        Program.Play("");
        Game.Put("Player1", ghost.transform.position.x, ghost.transform.position.z);
        Program.Play("");
        Game.Put("Player1", 7, 0);
        Program.Play("*300");
        Assert.Equal(enemy_walk_around.ghost_state.Alive, ghost.state);
        Assert.True(GameObject.Find("Eye1") != null && ghost.GetComponent<CapsuleCollider>().enabled);
    }
}
