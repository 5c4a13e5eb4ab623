/*
 * Runs a level-select screen that shows the chosen level between its neighbours and loads the
 * chosen level's scene. Start reads the level list from LevelSystem. If ApplicationModel says the
 * last level was cleared and a later level exists, Start moves to that level, resets the run stats
 * and loads its scene at once. Update moves levelID with the arrow keys or shoulder buttons and
 * redraws three panels every frame. When an unlocked level is confirmed, it fades the mask in and
 * loads the scene about a second later. The same index picks from m_levels and scene_name, so the
 * two lists must stay in the same order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelEvent : MonoBehaviour
{
    /// <summary>
    /// SetTitleLevel uses indices 0 and 1; index 2 fills the star slots of a side panel when there
    /// is no level on that side.
    /// </summary>
    public List<Sprite> star_sprites;
    /// <summary>
    /// One scene per level, in the same order as the list LevelSystem returns.
    /// </summary>
    public List<string> scene_name;
    private List<Level> m_levels;
    /// <summary>
    /// Index of the centred level; the arrow handling keeps it within 0 to Count-1.
    /// </summary>
    private int levelID;
    public Image mask;
    public AudioSource audio_selection;
    public AudioSource bgm;
    public Image levelmask;
    private Transform prevLevel;
    private Transform currLevel;
    private Transform nextLevel;

	// Use this for initialization
	void Start ()
    {
        // Fades the mask to clear over one second, regardless of Time.timeScale.
        levelmask.CrossFadeAlpha(0, 1.0f, true);
        m_levels = LevelSystem.LoadLevels();
        levelID = ApplicationModel.current_level;
        // Example: with 5 levels and level 2 just cleared, levelID becomes 3 and scene_name[3]
        // loads; after clearing level 4, the last one, the menu stays. LoadScene completes on the
        // next frame, so the rest of Start still runs.
        if (ApplicationModel.level_cleared && levelID < m_levels.Count - 1)
        {
            levelID++;
            ApplicationModel.current_level = levelID;
            ApplicationModel.current_star = 0;
            ApplicationModel.time = 0.0f;
            ApplicationModel.death = 0;
            ApplicationModel.level_name = m_levels[levelID].Name;
            SceneManager.LoadScene(scene_name[levelID]);
        }
        bgm.Play();

        // Found by name once; Update uses these every frame, so the children must carry these
        // exact names.
        prevLevel = transform.Find("PrevLevel");
        currLevel = transform.Find("CurrLevel");
        nextLevel = transform.Find("NextLevel");
	}

    /// <summary>
    /// Unlocked levels get white text and locked ones grey. The Update check on currUnlock relies on
    /// these exact colours. star_sprites[0] is an empty star and [1] a filled one.
    /// </summary>
    private void SetTitleLevel(Transform go, Level level)
    {
        go.Find("LevelName").GetComponent<Text>().text = level.Name;
        if (level.UnLock)
        {
            go.Find("LevelName").GetComponent<Text>().color = Color.white;
        }
        else
        {
            go.Find("LevelName").GetComponent<Text>().color = Color.grey;
        }

        // A star value outside 0 to 3 leaves the sprites from the previous draw unchanged.
        if (level.Star == 0)
        {
            go.Find("Star1").GetComponent<Image>().sprite = star_sprites[0];
            go.Find("Star2").GetComponent<Image>().sprite = star_sprites[0];
            go.Find("Star3").GetComponent<Image>().sprite = star_sprites[0];
        }
        else if (level.Star == 1)
        {
            go.Find("Star1").GetComponent<Image>().sprite = star_sprites[1];
            go.Find("Star2").GetComponent<Image>().sprite = star_sprites[0];
            go.Find("Star3").GetComponent<Image>().sprite = star_sprites[0];
        }
        else if (level.Star == 2)
        {
            go.Find("Star1").GetComponent<Image>().sprite = star_sprites[1];
            go.Find("Star2").GetComponent<Image>().sprite = star_sprites[1];
            go.Find("Star3").GetComponent<Image>().sprite = star_sprites[0];
        }
        else if (level.Star == 3)
        {
            go.Find("Star1").GetComponent<Image>().sprite = star_sprites[1];
            go.Find("Star2").GetComponent<Image>().sprite = star_sprites[1];
            go.Find("Star3").GetComponent<Image>().sprite = star_sprites[1];
        }
    }

    /// <summary>
    /// currUnlock is true when the current level's text is white, meaning unlocked.
    /// </summary>
    private bool currUnlock = false;
    /// <summary>
    /// Set once an unlocked level is confirmed; after that, Update skips all input and only waits
    /// out the delay.
    /// </summary>
    private bool should_load = false;
    /// <summary>
    /// Time.time at the moment of confirm, used to time the scene load.
    /// </summary>
    private float selection_time = 0;
    // Update is called once per frame
    void Update()
    {
        if (should_load)
        {
            // Example: confirmed at 10.0 s, so the first frame after 11.0 s loads the scene, once
            // the one-second mask fade has finished.
            if (Time.time - selection_time > 1)
            {
                ApplicationModel.current_level = levelID;
                ApplicationModel.current_star = 0;
                ApplicationModel.level_name = m_levels[levelID].Name;
                ApplicationModel.time = 0.0f;
                ApplicationModel.death = 0;
                SceneManager.LoadScene(scene_name[levelID]);
            }
            return;
        }
        // Buttons 4 and 5 on either of the first two joysticks act as left and right. GetKeyDown
        // and GetKeyUp are true only on the frame the button changes.
        bool leftPadDown = Input.GetKeyDown(KeyCode.Joystick1Button4) || Input.GetKeyDown(KeyCode.Joystick2Button4);
        bool rightPadDown = Input.GetKeyDown(KeyCode.Joystick1Button5) || Input.GetKeyDown(KeyCode.Joystick2Button5);

        bool leftPadUp = Input.GetKeyUp(KeyCode.Joystick1Button4) || Input.GetKeyUp(KeyCode.Joystick2Button4);
        bool rightPadUp = Input.GetKeyUp(KeyCode.Joystick1Button5) || Input.GetKeyUp(KeyCode.Joystick2Button5);
        

        if ( Input.GetKeyDown(KeyCode.RightArrow) || rightPadDown)
        {
            if (levelID < m_levels.Count - 1)
            {
                // The arrow grows to 1.5 times its size while held and is restored on release
                // below; at the last level nothing moves and no sound plays.
                transform.Find("RArrow").transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                levelID++;
                audio_selection.Play();
            }
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow) || leftPadDown)
        {
            if (levelID > 0)
            {
                transform.Find("LArrow").transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                levelID--;
                audio_selection.Play();
            }
        }

        if (Input.GetKeyUp(KeyCode.RightArrow) || rightPadUp)
        {
            transform.Find("RArrow").transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        if (Input.GetKeyUp(KeyCode.LeftArrow) || leftPadUp)
        {
            transform.Find("LArrow").transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        // All three panels are rebuilt from m_levels every frame, so a list reloaded by the shift
        // keys below shows on the next frame.
        Level currentlevel = m_levels[levelID];

        SetTitleLevel(currLevel, currentlevel);
        currUnlock = currLevel.Find("LevelName").GetComponent<Text>().color == Color.white;


        // At levelID 0 there is no previous level, so the left panel gets empty text and
        // star_sprites[2].
        if (levelID-1 > -1)
        {
            currentlevel = m_levels[levelID-1];

            SetTitleLevel(prevLevel, currentlevel);
        }
        else
        {
            prevLevel.Find("LevelName").GetComponent<Text>().text = string.Empty;
            prevLevel.Find("Star1").GetComponent<Image>().sprite = star_sprites[2];
            prevLevel.Find("Star2").GetComponent<Image>().sprite = star_sprites[2];
            prevLevel.Find("Star3").GetComponent<Image>().sprite = star_sprites[2];
        }


        // At the last level there is no next level, so the right panel is blanked in the same way.
        if (levelID+1 < m_levels.Count)
        {
            currentlevel = m_levels[levelID+1];

            SetTitleLevel(nextLevel, currentlevel);

        } else
        {
            nextLevel.Find("LevelName").GetComponent<Text>().text = string.Empty;
            nextLevel.Find("Star1").GetComponent<Image>().sprite = star_sprites[2];
            nextLevel.Find("Star2").GetComponent<Image>().sprite = star_sprites[2];
            nextLevel.Find("Star3").GetComponent<Image>().sprite = star_sprites[2];
        }


        // A level is only confirmed when it is unlocked.
        if ((Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.Return) || Input.GetAxis("player1_jump") > 0.1f || Input.GetAxis("player2_jump") > 0.1f) && currUnlock)
        {
            // The confirm sound plays at 1.5 times the pitch of the move sound from the same
            // source. should_load makes Update return early after this, so the pitch is raised
            // only once per visit.
            audio_selection.pitch *= 1.5f;
            audio_selection.Play();
            should_load = true;
            selection_time = Time.time;

            levelmask.CrossFadeAlpha(1, 1.0f, true);
        }


        if (Input.GetKey(KeyCode.F1) && Input.GetKey(KeyCode.LeftShift) )
        {
            // Holding Left Shift and F1 deletes levels.xml, reloads the list and jumps back to the
            // first level. GetKey is true on every held frame, so this repeats while the keys stay
            // down.
            string filePath = Application.persistentDataPath + "/levels.xml";
            if (System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }
            m_levels = LevelSystem.LoadLevels();
            levelID = 0;
            ApplicationModel.current_level = 0;
        }

        if (Input.GetKey(KeyCode.F2) && Input.GetKey(KeyCode.LeftShift))
        {
            // Holding Left Shift and F2 calls LevelSystem.SetCheatLocks, then reloads the list so
            // that the panels show whatever that call changed.
            LevelSystem.SetCheatLocks();
            m_levels = LevelSystem.LoadLevels();
        }
    }

}
