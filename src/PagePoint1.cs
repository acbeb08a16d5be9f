/*
 * Builds one page-indicator image per page of the linked PageSelect and marks the current page
 * every frame. Creat destroys the earlier point objects, makes maxPage new child images and lays
 * them out. Update gives every point the unselected sprite, then gives the current page the
 * selected one, resizing each to its sprite. Positions are recomputed every frame only when
 * freashPositionInRuntime is set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PagePoint1 : MonoBehaviour
{
    public Sprite choosePoint, noChoosePoint;
    public List<Image> points = new List<Image>();

    public float xDistance = 10, yDistance;
    public Vector2 positionOffset;
    public PageSelect selector;
    public bool freashPositionInRuntime;
    void Start()
    {
        // Start clears the list before Creat, so points assigned in the inspector are dropped from
        // it, not destroyed.
        points.Clear();
        Creat();
    }

    public void Creat()
    {
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] != null)
                Destroy(points[i].gameObject);
        }
        points.Clear();


        for (int i = 0; i < selector.maxPage; i++)
        {
            GameObject tmpPoint =  new  GameObject();
            tmpPoint.AddComponent<Image>().rectTransform.sizeDelta = Vector2.zero; 
            tmpPoint.name = "point" + i;

            tmpPoint.transform.SetParent(transform);
            tmpPoint.transform.localScale = Vector3.one;
            points.Add(tmpPoint.GetComponent<Image>());
        }

        FreashPosition();
    }
    void FreashPosition()
    {
        for (int i = 0; i < points.Count; i++)
        {
            // With xDistance 10, yDistance 0 and zero offset, point 2 sits at (20, 0).
            points[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * xDistance, i * yDistance) + positionOffset;
        }
    }
    void FreashPoint()
    {
        if (points.Count == 0)
        {
            return;
        }
        for (int i = 0; i < points.Count; i++)
        {
            points[i].sprite = noChoosePoint;
            points[i].SetNativeSize();
        }
        // nowPage indexes the points directly, so it must be below the maxPage that Creat used.
        points[selector.nowPage].sprite = choosePoint;
        points[selector.nowPage].SetNativeSize();

    }
    void Update()
    {
        if (freashPositionInRuntime)
        {
            FreashPosition();
        }
        FreashPoint();

    }
}
