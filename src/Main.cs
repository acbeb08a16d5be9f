/*
 * Keeps one persistent game object that loads the game data on wake-up, hands out level and user
 * records from it, and changes the player's money. Sington creates that object on first call and
 * keeps it across scene loads, so the static money helpers and other scripts all reach the same
 * instance. Each call to GetNowLevelData or GetUserData looks the record up again and also stores
 * it in the public level or data field. Outside the loading scene and in-game scenes, Escape shows
 * an interstitial ad and an exit dialog.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using GameDataEditor;
using System.Collections.Generic;

public class Main : MonoBehaviour
{
    public int nowLevel = 1;
    public int nowCoins;
    public int showTip = 0;
    static Main mainSington;
    public GDELevelDataData level;
    public GDEUserDataData data;
    void Awake()
    {
        GDEDataManager.Init("gde_data");
    }


    public Dictionary<string, object> GetGameDate()
    {
        return GDEDataManager.DataDictionary;
    }


    public List<string> GetKeysBySchema(string schemaName)
    {
        List<string> keyResult;
        GDEDataManager.GetAllDataKeysBySchema(schemaName, out keyResult);
        return keyResult;
    }
    public GDELevelDataData GetNowLevelData(int levelIndex)
    {
        // Level keys are "level" plus the index, so index 3 looks up "level3".
        GetGameDate().TryGetCustom("level" + levelIndex, out level);
        return level;
    }
    public GDEUserDataData GetUserData()
    {
        GetGameDate().TryGetCustom("UserData", out data);
        return data;
    }


    public static void EarnMoney(int count, bool playSoundEffect = true)
    {
        AdjustMoney(count, playSoundEffect);
    }

    /// <summary>
    /// A negative countOffset takes money away; EarnMoney passes its count straight through.
    /// </summary>
    public static void AdjustMoney(int countOffset, bool playSoundEffect)
    {
        Sington().GetUserData().money += countOffset;

        if (playSoundEffect)
        {
            MasterAudio.PlaySound("Buy");
        }
    }


    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape does nothing in the loading scene or in any scene whose name contains
            // "ingame".
            if (Application.loadedLevelName == "Loading" ||  Application.loadedLevelName.Contains("ingame") || Application.loadedLevelName == "ingame" )
            {
                return;
            }
            // The name check stops repeated Escape presses from stacking more exit dialogs while
            // one exists.
            if (GameObject.Find("ExitGame") == null)
            {
                SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
                var obj = Instantiate(Resources.Load("ExitGame")) as GameObject;
                obj.name = "ExitGame";
            }
        }
    }


    public static Main Sington()
    {
        if (mainSington == null)
        {
            GameObject mainObject = new GameObject("Main");
            mainObject.name = "Main";
            DontDestroyOnLoad(mainObject);
            mainSington = mainObject.AddComponent<Main>();
            return mainSington;
        }
        else
        {
            return mainSington;
        }
    }
}
