using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene of the example host with a fresh save folder and a fresh ApplicationModel.</summary>
static class Game
{
    static Game() { Scenes.Register(); }

    /// <summary>Plays the scene's first frame with nothing held; levels, when given, is the saved levels file.</summary>
    public static void Load(string scene, string levels = null, int level = 0, bool cleared = false)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        if (levels != null)
            File.WriteAllText(Application.persistentDataPath + "/levels.xml", levels);
        ApplicationModel.level_cleared = cleared;
        ApplicationModel.current_level = level;
        ApplicationModel.current_star = 0;
        ApplicationModel.death = 0;
        SceneManager.LoadScene(scene);
        Program.Play("");
    }

    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>Places a player or object at x, z, keeping its height.</summary>
    public static void Put(string name, float x, float z)
    {
        Transform t = GameObject.Find(name).transform;
        t.position = new Vector3(x, t.position.y, z);
    }
}
