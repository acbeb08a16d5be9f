using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar or gauge: its image fills value / maxValue of maxSlot, the share of the image a full
/// value fills.
/// </summary>
public class ImageSlot : MonoBehaviour
{
    public Image slotImage;
    public float maxSlot = 1;
    public float maxValue = 1;

    public void Init(float targetMaxSlot, float targetMaxValue)
    {
        maxSlot = targetMaxSlot;
        maxValue = targetMaxValue;
    }

    public void FreshInfo(float value)
    {
        slotImage.fillAmount = value / maxValue * maxSlot;
    }
}
