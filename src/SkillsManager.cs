/*
 * Tracks which of five gameplay skills are unlocked, reading saved tags from SaveData.txt through
 * ES2 when the component starts. In Season mode a skill counts as unlocked only if its tag exists
 * in the save; any other game mode unlocks all five. The query methods just report the stored
 * flags.
 */
using UnityEngine;

public class SkillsManager : MonoBehaviour
{

    public Mother mother;

    /// <summary>
    /// Every flag starts true, and the save checks only ever clear flags, so a skill stays unlocked
    /// unless its save tag is missing.
    /// </summary>
    private bool Skill_dash = true;
    private bool Skill_tacklePoss = true;
    private bool Skill_passing = true;
    private bool Skill_aftertouch = true;
    private bool Skill_sprint = true;

    // Use this for initialization
    void Start()
    {
        LoadInSkills();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LoadInSkills() {
        // The "?tag=" suffix makes the check ask whether that one tag exists inside the file, not
        // only whether the file exists.
        if (!ES2.Exists("SaveData.txt" + "?tag=" + "Dash")) {
            Skill_dash = false;
        }

        if (!ES2.Exists("SaveData.txt" + "?tag=" + "TacklePossession"))
        {
            Skill_tacklePoss = false;
        }

        if (!ES2.Exists("SaveData.txt" + "?tag=" + "Passing"))
        {
            Skill_passing = false;
        }

        if (!ES2.Exists("SaveData.txt" + "?tag=" + "Aftertouch"))
        {
            Skill_aftertouch = false;
        }

        if (!ES2.Exists("SaveData.txt" + "?tag=" + "Sprint"))
        {
            Skill_sprint = false;
        }

        // Runs after the save checks so that outside Season mode every flag is forced back to
        // true, whatever the save holds. mother must be assigned before Start runs.
        if (mother.GetGameMode() != GameMode.Season) {
            Skill_dash = true;
            Skill_tacklePoss = true;
            Skill_passing = true;
            Skill_aftertouch = true;
            Skill_sprint = true;
        }
    }

    public bool AllSkillsUnlocked() {
        if (DashUnlocked() && TacklePossUnlocked() && PassingUnlocked() && AftertouchUnlocked() && SprintUnlocked()) {
            return true;
        }
        return false;
    }

    public bool DashUnlocked() {
        return Skill_dash;
    }

    public bool TacklePossUnlocked()
    {
        return Skill_tacklePoss;
    }

    public bool PassingUnlocked()
    {
        return Skill_passing;
    }

    public bool AftertouchUnlocked()
    {
        return Skill_aftertouch;
    }

    public bool SprintUnlocked()
    {
        return Skill_sprint;
    }
}
