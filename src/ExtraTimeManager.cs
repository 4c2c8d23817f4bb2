using UnityEngine;

/// <summary>
/// Now and then during play, places an extra time icon somewhere on the pitch for the controlled
/// player to collect; the icon adds the time itself.
/// </summary>
public class ExtraTimeManager : MonoBehaviour
{
    public Mother mother;
    public ExtraTimeIcon iconPrefab;
    public float minWait = 60;
    public float maxWait = 120;

    ExtraTimeIcon current;
    float wait;

    void Start()
    {
        wait = Random.Range(minWait, maxWait);
    }

    void Update()
    {
        if (mother.IsTraining() || current != null || mother.gameStateMgr.currentGameState != GameState.Gameplay)
        {
            return;
        }

        wait -= Time.deltaTime;
        if (wait > 0)
        {
            return;
        }

        float half = mother.pitchManager.PitchDiameter / 2;
        Vector3 pos = mother.pitchManager.CentrePoint.position + new Vector3(Random.Range(-half, half), 0, Random.Range(-half, half));
        current = Instantiate(iconPrefab, pos, Quaternion.identity);
        current.Setup(this);
    }

    public void DeclareCollected(ExtraTimeIcon icon)
    {
        Destroy(icon.gameObject, 1f);
        current = null;
        wait = Random.Range(minWait, maxWait);
    }
}
