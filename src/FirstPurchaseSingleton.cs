using UnityEngine;

public class FirstPurchaseSingleton
{
    public static FirstPurchaseSingleton instance = new FirstPurchaseSingleton();

    /// <summary>
    /// True while the first purchase has not been made; that is kept in PlayerPrefs.
    /// </summary>
    public bool CheckButtonState()
    {
        return PlayerPrefs.GetInt("FirstPurchaseDone", 0) == 0;
    }
}
