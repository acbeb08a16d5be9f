using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cycles its sprite frames on an image, one every frameInterval seconds; nextLeftTime counts
/// down to the next frame.
/// </summary>
public class FrameImageAnimation : MonoBehaviour
{
    public Image image;
    public Sprite[] frames;
    public float frameInterval = 0.5f;
    public float nextLeftTime;
    public int frameIndex;

    void Update()
    {
        nextLeftTime -= Time.deltaTime;
        if (nextLeftTime <= 0)
        {
            nextLeftTime += frameInterval;
            SetFrameIndex((frameIndex + 1) % frames.Length);
        }
    }

    public void SetFrameIndex(int index)
    {
        frameIndex = index;
        image.sprite = frames[index];
    }
}
