/*
 * Fills the shop's cash buttons from parallel inspector lists, and handles going back and adding
 * coins. GetCashButtons collects the child BuyCashButtons in sibling order, and FillInfos must run
 * after it. FillInfos gives entry i of each list to button i, so every list needs at least as many
 * entries as there are buttons. Back goes to the garage through the loading scene, and to any
 * other last scene through ChangeScene with 2f.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class Shop : MonoBehaviour
{
    public List<BuyCashButton> cashButtons = new List<BuyCashButton>();
    public List<Sprite> cashButtonsIcons = new List<Sprite>();
    public  List<string> itemsPurchaseKey = new List<string>();
    public List<float> itemsPurchasePrice = new List<float>();
    public  List<int> itemsAddCoinCount = new List<int>();
    public List<int> itemsTempAddCoinCount = new List<int>();
    public int hotCount = 3;
    void Start()
    {
        
    }

   

    [ContextMenu("GetCashButtons")]
    public void GetCashButtons()
    {
        cashButtons.Clear();
        cashButtons.AddRange(gameObject.GetComponentsInChildren<BuyCashButton>());
        cashButtons.Sort((a,b) => {
            return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
        });
    }
   
    [ContextMenu("FillInfos")]
    public void FillInfos()
    {
        for (int i = 0; i < cashButtons.Count; i++)
        {
            cashButtons[i].key = itemsPurchaseKey[i];
            cashButtons[i].price = itemsPurchasePrice[i];
            cashButtons[i].AddCoin = itemsAddCoinCount[i];
            cashButtons[i].tempAddCoin = itemsTempAddCoinCount[i];
            cashButtons[i].FillInfo();
            cashButtons[i].icon.sprite = cashButtonsIcons[i];
            cashButtons[i].icon.SetNativeSize();
            // The last hotCount buttons show the hot badge: with 6 buttons and hotCount 3, indices
            // 3 to 5 show it.
            if (i < cashButtons.Count - hotCount)
            {
                cashButtons[i].hotImage.gameObject.SetActive(false);
            }
            else
            {
                cashButtons[i].hotImage.gameObject.SetActive(true);
            }
        }
    }
    public void Back()
    {
        if (ChangeScene.lastSceneName == "Garage")
        {
            Loading.LoadScene(ChangeScene.lastSceneName, "Loading");
        }
        else
        {
            ChangeScene.StartChange(ChangeScene.lastSceneName,2f);
        }
       
    }
    void OnBuy1()
    {

    }
    void OnBuy2()
    { 

    }
    void OnBuy3()
    {

    }
    void OnBuy4()
    { 

    }
    void OnBuy5()
    {

    }
    void OnBuy6()
    { 

    }
    public void GainCoin(int count)
    {
        // Adds coins and plays the Buy sound, the same steps as Main.EarnMoney.
        Main.Sington().GetUserData().money += count;
        MasterAudio.PlaySound("Buy");
    }



}
