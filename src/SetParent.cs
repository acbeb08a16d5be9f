/*
 * Reparents this object to its root's parent, in Awake or in Start as initInAwake chooses.
 */
using UnityEngine;

public class SetParent : MonoBehaviour {

    public bool initInAwake;
	// Use this for initialization
	void Awake () {
        if (initInAwake)
        {
            Init();
        }
	}
	
	void Start () {
        if (!initInAwake)
        {
            Init();
        }
	}
    private void Init() {
        transform.parent =transform.root.parent;
    }
}
