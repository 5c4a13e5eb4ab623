// The game's scenes, built in code for the stand-in engine (engine scenes are not written here):
// the objects, names and fields that the scripts look up. Art is a blank placeholder: sprites
// that carry only a name, and audio sources with no clip.
using System.Collections.Generic;
using System.Linq;
using ProBuilder2.Examples;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static readonly string[] levels = { "level_1", "level_2", "level_3" };
    /// <summary>
    /// Objects paired with the active state they had when watched. Describe lists only those whose
    /// state has changed since then. The list is static, so it outlives a scene and Level clears it
    /// first.
    /// </summary>
    static readonly List<(string label, GameObject thing, bool shown)> watched = new List<(string, GameObject, bool)>();

    public static void Register()
    {
        Engine.Register("_title", Title);
        for (int i = 0; i < levels.Length; i++)
        {
            // A for loop shares one variable across all iterations, so without this copy every
            // lambda would read levels.Length (3). The index picks the camera setup in Level:
            // level_1 gets 0, level_2 gets 1, level_3 gets 2.
            int camera = i;
            Engine.Register(levels[i], () => Level(camera));
        }
    }

    static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static T Ui<T>(string name, Transform parent) where T : Component, new()
    {
        GameObject g = new GameObject(name);
        g.AddComponent<RectTransform>().parent = parent;
        // Ui<RectTransform> gets back the RectTransform added above rather than adding a second
        // one.
        return g.GetComponent<T>() ?? g.AddComponent<T>();
    }

    /// <summary>A box collider of the given size; a trigger unless solid.</summary>
    static GameObject Box(string name, float x, float y, float z, Vector3 size, bool solid = false)
    {
        GameObject g = Make(name, null, x, y, z);
        g.transform.localScale = size;
        g.AddComponent<BoxCollider>().isTrigger = !solid;
        return g;
    }

    static GameObject Effect(string name)
    {
        GameObject g = new GameObject(name);
        g.AddComponent<decay>().decayTime = 1;
        return Engine.Prefab(g);
    }

    static GameObject Watch(string label, GameObject thing)
    {
        // The state is read now, so hide an object before watching it, or its change is never
        // reported.
        watched.Add((label, thing, thing.activeInHierarchy));
        return thing;
    }

    static void Title()
    {
        LevelEvent menu = new GameObject("LevelEvent").AddComponent<LevelEvent>();
        foreach (string slot in new[] { "PrevLevel", "CurrLevel", "NextLevel" })
        {
            Transform s = Ui<RectTransform>(slot, menu.transform);
            Ui<Text>("LevelName", s);
            foreach (string star in new[] { "Star1", "Star2", "Star3" })
                Ui<Image>(star, s);
        }
        Ui<Image>("LArrow", menu.transform);
        Ui<Image>("RArrow", menu.transform);
        menu.mask = Ui<Image>("mask", menu.transform);
        menu.levelmask = Ui<Image>("levelmask", menu.transform);
        menu.audio_selection = Make("audio_selection", menu.transform).AddComponent<AudioSource>();
        menu.bgm = Make("bgm", menu.transform).AddComponent<AudioSource>();
        // Describe prints each star sprite by the first letter of its name, so these names must
        // start with different letters: e, f, b.
        menu.star_sprites = new List<Sprite> { new Sprite { name = "empty" }, new Sprite { name = "filled" }, new Sprite { name = "blank" } };
        menu.scene_name = levels.ToList();
    }

    static void Level(int camera)
    {
        // Drop the last scene's objects, or Describe would compare against them.
        watched.Clear();
        level_logic logic = new GameObject("LevelLogic").AddComponent<level_logic>();
        logic.levelText = Ui<Text>("levelText", null);
        logic.levelText.text = ApplicationModel.level_name;
        logic.level_mask = Ui<Image>("level_mask", null);

        PhysicMaterial ground = new PhysicMaterial { staticFriction = 0.6f, dynamicFriction = 0.6f };
        // A centre at y -0.5 with height 1 puts the top at y 0. The floor spans x -40 to 40 and z
        // -16 to 14.
        Box("Floor", 0, -0.5f, -1, new Vector3(80, 1, 30), true).GetComponent<BoxCollider>().sharedMaterial = ground;
        // Player1 runs in the z 0 lane and Player2 in the z -2 lane. The coins, cups and plates
        // below are placed per lane.
        logic.p1 = Player("Player1", 0, false, logic);
        logic.p2 = Player("Player2", -2, true, logic);
        joystick pad = new GameObject("Joystick").AddComponent<joystick>();
        pad.r1 = logic.p1.GetComponent<Rigidbody>();
        pad.r2 = logic.p2.GetComponent<Rigidbody>();

        // Checkpoints span both lanes: the start, the middle, and the end, which the fire gate opens.
        logic.checkpoints = new[] { Checkpoint(0, 0, logic), Checkpoint(1, 8.5f, logic), Checkpoint(2, 13, logic) };
        // Hidden until the gate shows it through cube_trigger. It is watched after hiding so that
        // Describe reports "+LevelEnd".
        logic.checkpoints[2].gameObject.SetActive(false);
        Watch("LevelEnd", logic.checkpoints[2].gameObject);

        GameObject coinFX = Effect("CoinFX");
        // (x, z) pairs: Coin1 and Coin3 sit in Player1's lane, Coin2 in Player2's.
        float[,] coins = { { 3, 0 }, { 3, -2 }, { 5, 0 } };
        for (int i = 0; i < 3; i++)
        {
            coin c = Box("Coin" + (i + 1), coins[i, 0], 0.05f, coins[i, 1], Vector3.one).AddComponent<coin>();
            c.level = logic;
            c.coin_fx = c.gameObject.AddComponent<AudioSource>();
            c.coin_death_Prefab = coinFX;
            // Describe reports "-Coin1" and so on once the coin's Cylinder child is hidden or
            // gone.
            Watch(c.name, Make("Cylinder", c.transform));
        }

        // The red cup is in Player1's lane, the blue one in Player2's.
        FireCup(7, 0, true);
        FireCup(7, -2, false);
        gate_key_controller gate = new GameObject("FireGate").AddComponent<gate_key_controller>();
        gate.soundFX = gate.gameObject.AddComponent<AudioSource>();
        gate.RedCup = GateCup("RedGateCup", 10, 0, true);
        gate.BlueCup = GateCup("BlueGateCup", 10, -2, false);
        // A solid wall at x 11.5, between the gate cups at x 10 and the end checkpoint at x 13.
        gate.DoorBody = Watch("DoorBody", Box("DoorBody", 11.5f, 1, -1, new Vector3(0.5f, 3, 6), true));
        gate.cube_trigger = logic.checkpoints[2].gameObject;

        // Behind the start: plates, ice gate, hinge, ghost, destroy_fire, pit and snowball.
        trigger plateA = Box("PlateA", -3, 0.05f, 0, Vector3.one).AddComponent<trigger>();
        trigger plateB = Box("PlateB", -3, 0.05f, -2, Vector3.one).AddComponent<trigger>();
        // A solid wall at x -5 covering z -4 to 2, so both lanes. The hinge at z 3 lies just
        // outside it.
        ice_gate ice = Watch("IceGate", Box("IceGate", -5, 1, -1, new Vector3(0.5f, 3, 6), true)).AddComponent<ice_gate>();
        ice.t1 = plateA;
        ice.t2 = plateB;
        hinge_stuck hinge = Make("Hinge", null, -5, 1, 3).AddComponent<hinge_stuck>();
        hinge.gameObject.AddComponent<Rigidbody>();
        hinge.tr = plateA;
        Ghost(logic);
        Box("DestroyFire", -13, 0.05f, -1, new Vector3(1, 2, 6)).AddComponent<destroy_fire>().activated = true;
        Box("Pit", -16, 0.05f, -1, new Vector3(1, 2, 6)).AddComponent<death_collider>();
        GameObject ball = Watch("Snowball", Box("Snowball", -20, 0.5f, 12, Vector3.one * 0.5f, true));
        // The snowball faces -z.
        ball.transform.forward = -Vector3.forward;
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<custom_snowball>().explosionPrefab = Effect("SnowBurst");
        ball.AddComponent<constant_velocity>().velocity = 1;

        Watch("BloodDrop", Box("BloodDrop", -2, 0.5f, 2, Vector3.one * 0.5f, true)).AddComponent<blood_drop>().belowLOD = true;
        Make("Bouncer", null, 3, 0, 4).AddComponent<bounce>();
        Make("HueCube", null, -2, 0, 5).AddComponent<HueCube>();

        GameObject main = Make("Main Camera", null, 0, 8, -12);
        main.tag = "MainCamera";
        main.AddComponent<Camera>();
        // 0 means one camera follows both players. 1 means a second camera is added, one per
        // player. Any other value means one camera on Player1.
        if (camera == 0)
        {
            camera_follow follow = main.AddComponent<camera_follow>();
            follow.character1 = logic.p1.transform;
            follow.character2 = logic.p2.transform;
        }
        else if (camera == 1)
        {
            main.AddComponent<camera_follow_2>().character = logic.p1.transform;
            GameObject second = Make("Camera 2", null, 0, 8, -14);
            second.AddComponent<Camera>();
            second.AddComponent<camera_follow_2>().character = logic.p2.transform;
        }
        else
            main.AddComponent<camera_follow_single>().player = logic.p1.gameObject;
    }

    static player_controller Player(string name, float z, bool second, level_logic logic)
    {
        GameObject g = Make(name, null, 0, 0.05f, z);
        player_controller p = g.AddComponent<player_controller>();
        p.isPlayer2 = second;
        p.logic = logic;
        // Created hidden, so GameObject.Find misses it until the player has fire; the tests rely
        // on this.
        p.fire = Make(name + "Fire", g.transform, 0, 1, z);
        p.fire.SetActive(false);
        g.AddComponent<Rigidbody>();
        g.AddComponent<SphereCollider>().sharedMaterial = new PhysicMaterial();
        return p;
    }

    static checkpoint Checkpoint(int sequence, float x, level_logic logic)
    {
        checkpoint c = Box("Checkpoint" + sequence, x, 0.05f, -1, new Vector3(1, 2, 6)).AddComponent<checkpoint>();
        c.sequence_num = sequence;
        c.logic = logic;
        // Both start idle. Reaching the checkpoint turns the light on and starts "p1" playing, as
        // the tests check.
        Make("Spotlight", c.transform).AddComponent<Light>().enabled = false;
        Make("p1", c.transform).AddComponent<ParticleSystem>();
        return c;
    }

    static void FireCup(float x, float z, bool red)
    {
        fire_cup cup = Box(red ? "RedCup" : "BlueCup", x, 0.05f, z, Vector3.one).AddComponent<fire_cup>();
        cup.is_red = red;
        cup.soundFX = cup.gameObject.AddComponent<AudioSource>();
    }

    static gate_key_fire_cup GateCup(string name, float x, float z, bool red)
    {
        gate_key_fire_cup cup = Box(name, x, 0.05f, z, Vector3.one).AddComponent<gate_key_fire_cup>();
        cup.is_red = red;
        cup.audioSource = cup.gameObject.AddComponent<AudioSource>();
        // "RedGateCup" gives "RedGateFlame", the name that the tests and Describe look for.
        cup.light_FX = Make(name.Replace("Cup", "Flame"), cup.transform);
        cup.light_FX.SetActive(false);
        // Watched after hiding, so lighting it shows as "+RedGateFlame".
        Watch(cup.light_FX.name, cup.light_FX);
        return cup;
    }

    static void Ghost(level_logic logic)
    {
        GameObject g = Make("Ghost", null, -8, 0.05f, 0);
        g.AddComponent<CapsuleCollider>().isTrigger = true;
        enemy_walk_around ghost = g.AddComponent<enemy_walk_around>();
        g.AddComponent<spinner>();
        // Patrols along x between -8 and -11 in Player1's lane.
        ghost.waypoints = new[] { Make("Waypoint1", null, -8, 0.05f, 0).transform, Make("Waypoint2", null, -11, 0.05f, 0).transform };
        ghost.BodyParts = new[] { Make("Body", g.transform, -8, 0.05f, 0).transform, Make("Head", g.transform, -8, 0.8f, 0).transform };
        foreach (Transform part in ghost.BodyParts)
        {
            Rigidbody body = part.gameObject.AddComponent<Rigidbody>();
            body.isKinematic = true;
            body.mass = 10;
        }
        ghost.eye_1 = Make("Eye1", g.transform, -8.2f, 1, 0);
        ghost.eye_2 = Make("Eye2", g.transform, -7.8f, 1, 0);
        Make("Glow", g.transform, -8, 0.05f, 0).AddComponent<ParticleSystem>().Play();
        ghost.deathFXPrefab = Effect("GhostBurst");
    }

    /// <summary>One short line of what a player would see.</summary>
    public static string Describe()
    {
        if (Engine.scene == "_title")
        {
            LevelEvent menu = Object.FindObjectOfType<LevelEvent>();
            string slots = string.Join(" ", new[] { "PrevLevel", "CurrLevel", "NextLevel" }.Select(n => Slot(menu.transform.Find(n))));
            return $"_title {slots} fade {menu.levelmask.canvasRenderer.GetAlpha():0.00}";
        }
        level_logic logic = Object.FindObjectOfType<level_logic>();
        // An object counts as shown only while it is active and still in Engine.objects, so a
        // destroyed one reads as hidden. "+" marks one shown since it was watched and "-" one
        // hidden or destroyed, e.g. " -DoorBody".
        string changes = string.Concat(watched.Where(w => (w.thing.activeInHierarchy && Engine.objects.Contains(w.thing)) != w.shown)
            .Select(w => (w.shown ? " -" : " +") + w.label));
        return $"{Engine.scene} \"{logic.levelText.text}\" {logic.levelText.canvasRenderer.GetAlpha():0.00} P1 {Show(logic.p1)} P2 {Show(logic.p2)} stars {ApplicationModel.current_star}"
            + $" deaths {ApplicationModel.death} checkpoint {logic.MostRecentCheckpoint().sequence_num} ghost {Object.FindObjectOfType<enemy_walk_around>().state}{changes}";
    }

    static string Show(player_controller p)
    {
        // Vector3 prints with two decimals here, e.g. "(0.00, 0.05, 0.00) fire".
        return p.transform.position + (p.hasFire ? " fire" : "");
    }

    static string Slot(Transform slot)
    {
        Text name = slot.Find("LevelName").GetComponent<Text>();
        // A missing sprite adds nothing to the string.
        string stars = string.Concat(new[] { "Star1", "Star2", "Star3" }.Select(s => slot.Find(s).GetComponent<Image>().sprite?.name[0]));
        // An empty name prints only the stars, as in "[bbb]" after the last level. Any colour
        // other than white reads as grey.
        return name.text == "" ? $"[{stars}]" : $"[{name.text} {(name.color == Color.white ? "white" : "grey")} {stars}]";
    }
}
