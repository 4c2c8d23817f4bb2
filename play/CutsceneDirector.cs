using Fungus;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Stands in for the cutscene flowchart's content, which the project does not hold: it asks for the
/// upgrade choice when the saved scene kind is a skill upgrade, then goes on as the story would, to
/// the game once no choice is pending, or to the credits after the ending.
/// </summary>
public class CutsceneDirector : MonoBehaviour
{
    public float storyTime = 1f;
    Flowchart flowchart;
    string kind;

    void Start()
    {
        flowchart = GetComponent<Flowchart>();
        kind = ES2.Exists("SaveData.txt?tag=NextCutsceneTypeToPlay") ? ES2.Load<string>("SaveData.txt?tag=NextCutsceneTypeToPlay") : "NO_CUTSCENE";
        flowchart.SetBooleanVariable("WaitingForUpgradeChoice", kind.StartsWith("SkillUpgradeScene"));
    }

    void Update()
    {
        storyTime -= Time.deltaTime;
        if (storyTime > 0 || flowchart.GetBooleanVariable("WaitingForUpgradeChoice")) return;
        enabled = false;
        SceneManager.LoadScene(kind == "EndingSequence" ? "Credits" : "Scene_01");
    }
}
