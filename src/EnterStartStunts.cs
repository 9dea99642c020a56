using UnityEngine;

/// <summary>
/// Stunt start of a race; LevelComplete clears startedstunts before the scene is left.
/// </summary>
public class EnterStartStunts : MonoBehaviour
{
    public static bool startedstunts;
}
