/*
 * Runs a level's flow from its checkpoint list. Reaching the last checkpoint shows a clear
 * message; a Start press then fades in the mask, and 2.5 s later progress is saved and the title
 * scene loads. MostRecentCheckpoint scans the list from the end. Escape leaves early, and
 * RightShift with F10 also leaves early while recording the clear.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class level_logic : MonoBehaviour {
    public checkpoint[] checkpoints;
    public player_controller p1;
    public player_controller p2;

    public Text levelText;
    public Image level_mask;

    bool level_cleared = false;
    public int coin_num;
    float clear_time;

    bool start_pressed = false;
    bool fading_out = false;

    public checkpoint MostRecentCheckpoint()
    {
        // Walks from the last index to the first, so the highest-indexed active checkpoint wins.
        // With three checkpoints and only index 1 active, i=0 checks index 2 and i=1 returns index
        // 1. If none is active, it falls back to checkpoints[0].
        for (int i = 0; i < checkpoints.Length; i++)
        {
            if (checkpoints[checkpoints.Length - 1 - i].active)
            {
                return checkpoints[checkpoints.Length -1 - i];
            }
        }

        return checkpoints[0];
    }

	// Use this for initialization
    void Start()
    {
        ApplicationModel.level_cleared = false;
        ApplicationModel.show_level_clear_text = false;
        levelText.CrossFadeAlpha(0, 5.0f, true);
        level_mask.enabled = true;
        level_mask.CrossFadeAlpha(0, 2.5f, true);
    }

    void FixedUpdate()
    {
        if (level_cleared)
        {
            if (Input.GetAxis("player1_start") > 0.1f || Input.GetAxis("player2_start") > 0.1f)
            {
                start_pressed = true;
            }
        }

        // level_cleared makes this setup run only on the first step the last checkpoint is active.
        // The Start branch is an else, so a Start press is acted on only on a later step, after
        // the message is shown.
        if (checkpoints[checkpoints.Length - 1].active && !level_cleared)
        {
            level_cleared = true;
            ApplicationModel.show_level_clear_text = true;
            levelText.text = "Level Clear! Press <Start> to play next level.";
            levelText.color = Color.red;
            levelText.transform.position -= Vector3.left * 540;
            levelText.fontSize = 24;
            levelText.GetComponent<RectTransform>().sizeDelta = new Vector2(2000, 2000);
            levelText.fontStyle = FontStyle.Bold;
            levelText.CrossFadeAlpha(1f, 0f, true);
            levelText.transform.position = level_mask.transform.position + Vector3.forward;
        }
        else if(level_cleared && start_pressed && !fading_out)
        {
            level_mask.CrossFadeAlpha(1.0f, 1.0f, true);
            clear_time = Time.time;
            fading_out = true;
        }

        // 2.5 s after the fade begins, progress is saved and the title loads. fading_out keeps the
        // unset clear_time from firing early.
        if (Time.time - clear_time > 2.5f && fading_out)
        {
            LevelClear();
            SceneManager.LoadScene("_title");
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("_title");
        }

        if (Input.GetKey(KeyCode.F10) && Input.GetKey(KeyCode.RightShift))
        {
            LevelClear();
            SceneManager.LoadScene("_title");
        }
    }

    void OnPlayerDeath(int player)
    {

    }

    public void LevelClear()
    {
        ApplicationModel.level_cleared = true;
        // Records progress through LevelSystem, passing the current level and star from
        // ApplicationModel as strings.
        LevelSystem.SetLevels(ApplicationModel.current_level.ToString(), ApplicationModel.current_star.ToString(), "1");
    }
}
