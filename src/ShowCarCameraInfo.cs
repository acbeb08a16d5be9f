/*
 * Whenever it is enabled, tweens the main camera's local position to targetPosition over 0.5
 * seconds. The ReadTarget menu item stores the camera's current local position as that target.
 */
using UnityEngine;

public class ShowCarCameraInfo : MonoBehaviour {

    public Vector3 targetPosition;
    public Vector3 targetRotation;
	// Use this for initialization
	void Start () {
        
	}
	
    private void OnEnable()
    {
        DG.Tweening.ShortcutExtensions.DOLocalMove(Camera.main.transform, targetPosition, 0.5f);
    }

    [ContextMenu("ReadTarget")]
    private void ReadTargetCamera() {
        targetPosition = Camera.main.transform.localPosition;
    }
}
