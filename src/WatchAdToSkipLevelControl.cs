/*
 * Wires rewarded-ad buttons that skip the player to the next level. At start, the buttons get
 * listeners when a skip is possible and are hidden otherwise. A skip is possible only when the
 * next level record exists, its Time is above 0, it is still locked and this component is enabled.
 * A reward checks this again, then disables the component so a later reward does nothing. It then
 * advances nowlevel, unlocks that level and reloads the current scene through the loading scene.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.Events;
using milaTor.Widget;
using UnityEngine.UI;


public class WatchAdToSkipLevelControl : MonoBehaviour
{
	/// <summary>
	/// The skip buttons.
	/// </summary>
    public WatchAdButtonWithTwoStates[] skipButtons;
	// Use this for initialization
	void Start()
    {
        if (skipButtons.Length == 0)
            GetSkipButtons();

        if (CanShowSkipButton())
        {
            for (int i = 0; i < skipButtons.Length; i++)
            {
                skipButtons[i].onNoAvailable.AddListener(OnAdNoAvailable);
                skipButtons[i].OnReward.AddListener(OnSkilLevel);
            }
        }
        else
        {
            for (int i = 0; i < skipButtons.Length; i++)
            {
                skipButtons[i].gameObject.SetActive(false);
            }
        }
    }

    private  void OnAdNoAvailable()
    {
        InfoWindowsCtrl.AddInfo(this.gameObject, WatchAdToUnlockItem.noAdsAvailable);
    }

    private  void OnSkilLevel()
    {
        if (CanShowSkipButton())
        {
            this.enabled = false;
            // Example: at nowlevel 4 the reward moves to 5 and unlocks the "level5" record.
            Main.Sington().GetUserData().nowlevel++;
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).isunlcok =true;
            MasterAudio.StopEverything();
            TimeManager.scale = 1;
            Loading.LoadScene(Application.loadedLevelName, "Loading");
        }
    }

    [ContextMenu("GetSkipButtons")]
    public void GetSkipButtons()
    {
        // Passing true includes inactive children, so hidden buttons are found too.
        skipButtons = gameObject.GetComponentsInChildren<WatchAdButtonWithTwoStates>(true);
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor, so the button array
    /// fills itself.
    /// </summary>
    public void  Reset()
    {
        GetSkipButtons();
    }
    
    private bool CanShowSkipButton()
    {
        bool hasSkip =true;

            if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel+1) == null ||
                Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).Time <=0
                )
            {
                Debug.Log(" Last Level");
                hasSkip = false;

            }
        else
        {
            Debug.Log(Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).Key);
        }

        if (hasSkip)
        {

            if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel+1).isunlcok)
            {
                Debug.Log("Next Level unlocked");
                hasSkip = false;
            }
        }
        if (hasSkip && this.enabled == false)
        {
            Debug.Log("Has Skip Level");
            hasSkip = false;
        }

            Debug.Log("Can Show Skip Button : " + Main.Sington().GetUserData().nowlevel +" --> "+hasSkip);
        return hasSkip;
    }
}
