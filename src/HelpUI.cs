/*
 * Shows the Help tween on enable and offers the back and level-select scene changes.
 */
using UnityEngine;

public class HelpUI : MonoBehaviour {

    void OnEnable()
    {
        UITween.ShowTween("Help");
    }
	
	public void OnBack() {
		ChangeScene.StartChange("Cover", 2f);
	}
	public void OnLevel() {
		ChangeScene.StartChange("LevelSelect", 2f);
	}
}
