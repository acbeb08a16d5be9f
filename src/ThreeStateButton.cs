using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A garage tab button; its chosen mark shows while it is the chosen tab.
/// </summary>
public class ThreeStateButton : MonoBehaviour
{
    public Button _button;
    public GameObject choosedMark;
    public bool isChoosed;

    public void SetChoosed(bool choosed)
    {
        isChoosed = choosed;
        choosedMark.SetActive(choosed);
    }
}
