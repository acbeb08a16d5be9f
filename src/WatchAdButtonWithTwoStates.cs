using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// A button that asks for a rewarded ad: OnReward when one completes, onNoAvailable when there is
/// none.
/// </summary>
public class WatchAdButtonWithTwoStates : MonoBehaviour, IPointerUpHandler
{
    public UnityEvent OnReward = new UnityEvent();
    public UnityEvent onNoAvailable = new UnityEvent();

    public void OnPointerUp(PointerEventData eventData)
    {
        SDKManager.Instance().ShowRewardedAd(OnReward.Invoke, onNoAvailable.Invoke);
    }
}
