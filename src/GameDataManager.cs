using UnityEngine;

/// <summary>
/// Held by Mother; no script asks anything of it.
/// </summary>
public class GameDataManager : MonoBehaviour
{
}
