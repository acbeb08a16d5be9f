/*
 * Counts Escape presses. When the count reaches targetCount, it sets the user's money to 999999999
 * and marks levels 1 through 40 unlocked in the data from Main.Sington.
 */
using UnityEngine;

public class UnlockAll : MonoBehaviour {

    public int currentBackPressCount = 0;
    public int targetCount = 100;
	// Use this for initialization
	void Start () {
	
	}

    private static void UNlockAllData(){
        var tempUserData=Main.Sington().GetUserData();
        tempUserData.money = 999999999;
        for (int i = 1; i <= 40; i++)
        {
            var leveldata=Main.Sington().GetNowLevelData(i);
            leveldata.isunlcok = true;
        }

    }
	
	// Update is called once per frame
	void Update () {
        // Once the count reaches the target, this check fails, so the unlock runs only once per
        // component lifetime.
        if (currentBackPressCount < targetCount)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                currentBackPressCount++;
             
            }
            if (currentBackPressCount >= targetCount)
            {
                UNlockAllData();
            
            }
        }
	}
}
