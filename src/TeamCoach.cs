using UnityEngine;

/// <summary>
/// Held by ObjectAI; no script asks anything of it.
/// </summary>
public class TeamCoach : MonoBehaviour
{
}
