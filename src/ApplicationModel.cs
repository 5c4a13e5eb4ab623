/*
 * Static fields that carry the chosen level, its stars, time and deaths from one scene to the
 * next.
 */
using UnityEngine;

public class ApplicationModel : MonoBehaviour
{
    public static string level_name = string.Empty;
    public static int current_level;
    public static int current_star;
    public static bool level_cleared;
    public static bool show_level_clear_text;
    public static float time;
    public static int death;
}
