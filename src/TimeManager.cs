using UnityEngine;

/// <summary>
/// The game's time scale: 0 pauses, 1 runs.
/// </summary>
public class TimeManager
{
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
