/*
 * Registers this area with CarParkGameRule.instanse while the component is enabled and unregisters
 * it when it is disabled.
 */
using UnityEngine;

public class SpecialArea : MonoBehaviour {

    public string specialAreaName;

    public void OnEnable()
    {
        AddSpecialView();
    }

    public void OnDisable()
    {
        RemoveSpecialView();
    }

    public void AddSpecialView()
    {
        // If the rule singleton does not exist yet, the method retries every 0.1 seconds through
        // Invoke by name until it does, so the string must match the method name.
        if (CarParkGameRule.instanse != null)
            CarParkGameRule.instanse.AddSpecialView(this);
        else
            this.Invoke("AddSpecialView",0.1f);
    }

    public void RemoveSpecialView()
    {
        if (CarParkGameRule.instanse != null)
            CarParkGameRule.instanse.RemoveSpecialView(this);
        else
            this.Invoke("RemoveSpecialView",0.1f);
    }
}
