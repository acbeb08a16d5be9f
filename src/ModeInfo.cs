using UnityEngine;
using GameDataEditor;

/// <summary>
/// Created on first use and kept across scene loads, like Main: the mode the player chose and the
/// stars earned over all levels.
/// </summary>
public class ModeInfo : MonoBehaviour
{
    static ModeInfo sington;
    public bool isFreeMode;

    public static ModeInfo GetSington()
    {
        if (sington == null)
        {
            GameObject modeObject = new GameObject("ModeInfo");
            DontDestroyOnLoad(modeObject);
            sington = modeObject.AddComponent<ModeInfo>();
        }
        return sington;
    }

    public bool IsInFreeMode()
    {
        return isFreeMode;
    }

    public int NowStarNumber()
    {
        int stars = 0;
        foreach (string key in Main.Sington().GetKeysBySchema("LevelData"))
        {
            GDELevelDataData level;
            Main.Sington().GetGameDate().TryGetCustom(key, out level);
            stars += level.starNumber;
        }
        return stars;
    }

    /// <summary>
    /// Free mode opens once the stars reach the user's unlockStarsNumber.
    /// </summary>
    public bool UnlockFreeMode()
    {
        return NowStarNumber() >= Main.Sington().GetUserData().unlockStarsNumber;
    }
}
