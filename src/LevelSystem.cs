using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// The saved levels, in Application.persistentDataPath + "/levels.xml". The first load copies the
/// default list from StreamingAssets there.
/// </summary>
public static class LevelSystem
{
    static string FilePath
    {
        get { return Application.persistentDataPath + "/levels.xml"; }
    }

    static XmlDocument Load()
    {
        // The file is copied only when absent, so saved progress is never overwritten. File.Copy
        // throws if the StreamingAssets file is missing.
        if (!File.Exists(FilePath))
        {
            File.Copy(Application.streamingAssetsPath + "/levels.xml", FilePath);
        }
        XmlDocument doc = new XmlDocument();
        doc.Load(FilePath);
        return doc;
    }

    public static List<Level> LoadLevels()
    {
        List<Level> levels = new List<Level>();
        foreach (XmlElement node in Load().DocumentElement.GetElementsByTagName("level"))
        {
            Level level = new Level();
            level.ID = node.GetAttribute("ID");
            level.Name = node.GetAttribute("Name");
            level.Star = int.Parse(node.GetAttribute("Star"));
            // Only the exact value "1" counts as unlocked.
            level.UnLock = node.GetAttribute("UnLock") == "1";
            levels.Add(level);
        }
        return levels;
    }

    /// <summary>
    /// The level with this ID takes the star count, and the level after it the unlock value.
    /// </summary>
    public static void SetLevels(string id, string star, string unlock)
    {
        XmlDocument doc = Load();
        XmlNodeList nodes = doc.DocumentElement.GetElementsByTagName("level");
        // There is no break, so every element with this ID is updated.
        for (int i = 0; i < nodes.Count; i++)
        {
            if (((XmlElement)nodes[i]).GetAttribute("ID") == id)
            {
                ((XmlElement)nodes[i]).SetAttribute("Star", star);
                // File order decides which level is next. The last level unlocks nothing.
                if (i + 1 < nodes.Count)
                {
                    ((XmlElement)nodes[i + 1]).SetAttribute("UnLock", unlock);
                }
            }
        }
        doc.Save(FilePath);
    }

    public static void SetCheatLocks()
    {
        XmlDocument doc = Load();
        foreach (XmlElement node in doc.DocumentElement.GetElementsByTagName("level"))
        {
            node.SetAttribute("UnLock", "1");
        }
        doc.Save(FilePath);
    }
}
