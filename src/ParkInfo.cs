/*
 * Fills a UI image by the given fraction to show parking progress.
 */
using UnityEngine;
using UnityEngine.UI;
public class ParkInfo : MonoBehaviour
{
    public Image bar;
    void Start()
    {

    }

    public void SetBar(float t)
    {
        bar.fillAmount = t;

    }
}
