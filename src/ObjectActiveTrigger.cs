/*
 * Shows a target object while a matching collider is inside this trigger and hides it again when
 * that collider leaves. A collider matches when its root object is on the named layer, it is not
 * itself a trigger, and its name contains the keyword. Without a target the component disables
 * itself.
 */
using UnityEngine;
using ExtensityMethodLibrary;


/// <summary>
/// 触发激活物体
/// </summary>
public class ObjectActiveTrigger : MonoBehaviour
{
	public UnityEngine.GameObject targetObject;
	public string targetLayerName;
	public bool hideObjectInStart = true;
	public string targetKeyWords = "car";
	

	/// <summary>
	/// 触发开关条件
	/// </summary>
	public bool TriggerCondition(Collider other)
	{
		if (other.transform.root.gameObject.layer == LayerMask.NameToLayer(targetLayerName) && !other.isTrigger)
		{
			// An empty keyword accepts any collider on the layer.
			if (string.IsNullOrEmpty(targetKeyWords) || other.gameObject.name.Contains(targetKeyWords))
			{
				return true;
			}
		}
		return false;
	}

	public void Awake()
	{
		if (targetObject == null)
		{
			this.enabled = false;
		}
	}
	// Use this for initialization
	void Start()
    {
        if (targetObject != null)
		{
			if (hideObjectInStart)
			{
				targetObject.SetActive(false);
			}
		}
		else
		{
			this.enabled = false;
		}


    }

 

    void OnTriggerEnter(Collider other)
    {
		if (TriggerCondition(other))
		{
			ToggleObjectActive(true);
		}
    }

	void ToggleObjectActive(bool targetState)
	{
		// The state is only set when it differs from the current one.
		if (targetObject !=null && targetObject.activeSelf != targetState)
		{
			targetObject.SetActive(targetState);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (TriggerCondition(other))
		{
			ToggleObjectActive(false);
		}
	}
}
