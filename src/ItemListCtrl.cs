/*
 * Fills a row of ItemBuyButton cells from item data in one of two modes. With a copyobj template,
 * CreatList destroys the old copies and instantiates one copy per item. Without a template, it
 * loads the data into itemButtonList, which GetChildrenItemList gathers from the children in
 * sibling order. FreshSelect marks the button whose data key matches.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI; 
public class ItemListCtrl : MonoBehaviour {
    public RectTransform plane;
    public GameObject copyobj;
    public List<GameObject> list=new List<GameObject>();
    public List<ItemBuyButton> itemButtonList = new List<ItemBuyButton>();

    // Use this for initialization
    void Start () {
        if (copyobj != null)
        {
            copyobj.SetActive(false);
        }
     }


    public void CreatList(List<GameDataEditor.GDEItemData> datas)
    {
        if (copyobj != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Destroy(list[i]);
            }
            list = new List<GameObject>();
            for (int i = 0; i < datas.Count; i++)
            {
                GameObject newobj = Instantiate(copyobj);
                newobj.transform.SetParent(plane);
                newobj.transform.localScale = copyobj.transform.localScale;
                newobj.SetActive(true);
                // Copies are placed 90 units apart, starting at x 50: item 0 sits at 50 and item 2
                // at 230.
                newobj.GetComponent<RectTransform>().anchoredPosition = new Vector2((50 + i * 90), 0);
                newobj.GetComponent<ItemBuyButton>().LoadData(datas[i]);
                list.Add(newobj);
            }
        }
        else
        {
            for (int i = 0; i < datas.Count; i++)
            {
                // This needs at least as many buttons as data items; any extra buttons keep their
                // old data.
                itemButtonList[i].LoadData(datas[i]);
            }

        }

    }

    [ContextMenu("GetChildrenItemList")]
    public void GetChildrenItemList()
    {
        itemButtonList.Clear();
        itemButtonList.AddRange(this.gameObject.GetComponentsInChildren<ItemBuyButton>());
        // Sorting by sibling index keeps the list in hierarchy order, so datas[i] lands on the
        // i-th child.
        itemButtonList.Sort((a, b) =>
        {
            return a.transform.GetSiblingIndex()- b.transform.GetSiblingIndex();
        });
        
    }


    public void FreshSelect( string keyName)
    {

        for (int i = 0; i < itemButtonList.Count; i++)
        {
            if(itemButtonList[i].data.Key== keyName)
            {
                itemButtonList[i].ToggleSelectFlag(true);
            }
            else
            {
                itemButtonList[i].ToggleSelectFlag(false);
            }        
        }
    }
}
