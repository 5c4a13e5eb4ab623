/*
 * Plain public-field record for a level's ID, name, stars and unlock state.
 */
using UnityEngine;

public class Level
{
    public string ID;
    public string Name;
    public int Star;
    public bool UnLock;
}
