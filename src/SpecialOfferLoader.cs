/*
 * Replaces a placeholder slot with a special-offer store item created from a prefab. The new item
 * is parented under this object's RectTransform and takes its size, anchors and offsets. The
 * placeholder Image is then made fully transparent. Start calls Init, and initFlag makes later
 * Init calls do nothing, while the context-menu ShowSpecialOffer creates another item each time it
 * is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferLoader : MonoBehaviour {

    public GameObject specialOfferStoreItemPrefab;
    public GameObject specialOfferItem;
    public Image loaderImageFrame;
    public bool initFlag;

	// Use this for initialization
	void Start () {
        Init();
	}

    public void Init()
    {
        if (!initFlag)
        {
            ShowSpecialOffer();
            initFlag = true;
        }
    }

    [ContextMenu("ShowSpecialOffer")]
    public void ShowSpecialOffer()
    {
        specialOfferItem = GameObject.Instantiate(specialOfferStoreItemPrefab);
        var tempSpecialOfferRectTransform = specialOfferItem.gameObject.GetComponent<RectTransform>();
        var tempLoaderRectTransform = this.gameObject.GetComponent<RectTransform>();
        // The first argument is the transform that gets changed (the new item) and the second is
        // the one read (this loader).
        CopyRectTransformValues(ref tempSpecialOfferRectTransform, ref tempLoaderRectTransform);
        HideLoaderFrame();
    }

    [ContextMenu("HideLoaderFrame")]
    public void HideLoaderFrame()
    {
        if (loaderImageFrame == null)
            loaderImageFrame = this.gameObject.GetComponent<Image>();
        // Only alpha is set to zero, so the Image stays enabled and keeps its color channels.
        if (loaderImageFrame != null)
            loaderImageFrame.color = new Color(loaderImageFrame.color.r, loaderImageFrame.color.g, loaderImageFrame.color.b, 0);
    }

    void CopyRectTransformValues(ref RectTransform targetRectTransform,ref  RectTransform sourceRectTransform)
    {
        // Setting parent this way keeps the world position, which is why the local position,
        // rotation and scale are reset at the end.
        targetRectTransform.parent = sourceRectTransform;
        targetRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, sourceRectTransform.rect.width);
        targetRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sourceRectTransform.rect.height);
        targetRectTransform.anchoredPosition = sourceRectTransform.anchoredPosition;
        targetRectTransform.anchorMax = sourceRectTransform.anchorMax;
        targetRectTransform.anchorMin = sourceRectTransform.anchorMin;
        targetRectTransform.offsetMax = sourceRectTransform.offsetMax;
        targetRectTransform.offsetMin = sourceRectTransform.offsetMin;
        targetRectTransform.pivot = sourceRectTransform.pivot;
        // Zeroing localPosition last overrides the position implied by the copied anchoredPosition
        // and offsets, so the item sits at the loader's local origin.
        targetRectTransform.localPosition=Vector3.zero;
        targetRectTransform.localRotation = Quaternion.identity;
        targetRectTransform.localScale = Vector3.one;

    }
}
