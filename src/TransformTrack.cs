/*
 * Each frame, copies one target's position and another target's rotation onto driven transforms.
 * Each axis is multiplied by a flag vector, so 1 follows the axis, 0 pins it to zero and -1
 * mirrors it. Local or world space is chosen separately for position and rotation. Reset, which
 * Unity calls when the component is added or reset in the editor, makes this object the driven
 * transform for both.
 */
using UnityEngine;
using DG.Tweening;
public class TransformTrack : MonoBehaviour {

    /// <summary>
    /// Scratch value shared by both halves and overwritten every frame.
    /// </summary>
    public Vector3 tempValue;
    /// <summary>
    /// Per-axis multipliers, defaulting to a full copy. For example, (1,0,1) follows x and z but
    /// keeps y at 0.
    /// </summary>
    public Vector3 trackPositionFlag=Vector3.one;
    public Vector3 trackRotationFlag=Vector3.one;
    public Transform targetTrackPositionTransform;
    public Transform currentPositionTransform;
    public Vector3 targetPositionValue;
    public bool trackPositionUseLocalSpace;
    public Transform targetTrackRotationTransform;
    public Transform currentRotationTransform;
    public Vector3 targetRotaitionValue;
    public bool trackRotationUseLocalSpace;

    public void Reset()
    {
        currentPositionTransform = this.transform;
        currentRotationTransform = this.transform;
    }

    public void Update()
    {
        // Each half runs only when both of its transforms are assigned, so position and rotation
        // can be tracked independently.
        if (currentPositionTransform != null && targetTrackPositionTransform != null)
        {
            if (trackPositionUseLocalSpace)
            {
                tempValue =targetTrackPositionTransform.localPosition;
                targetPositionValue.x = tempValue.x* trackPositionFlag.x;
                targetPositionValue.y = tempValue.y * trackPositionFlag.y;
                targetPositionValue.z = tempValue.z * trackPositionFlag.z;
                currentPositionTransform.localPosition = targetPositionValue;
            }
            else
            {
                tempValue = targetTrackPositionTransform.position;
                targetPositionValue.x = tempValue.x * trackPositionFlag.x;
                targetPositionValue.y = tempValue.y * trackPositionFlag.y;
                targetPositionValue.z = tempValue.z * trackPositionFlag.z;
                currentPositionTransform.position = targetPositionValue;
            }
        }



        if (currentRotationTransform != null && targetTrackRotationTransform != null)
        {
            if (trackRotationUseLocalSpace)
            {
                // The flags multiply eulerAngles, which Unity reports in the 0..360 range. A flag
                // of -1 on 30 degrees gives -30, but a flag of 0.5 on 350 gives 175 rather than
                // -5.
                tempValue = targetTrackRotationTransform.localRotation.eulerAngles;
                targetRotaitionValue.x = tempValue.x * trackRotationFlag.x;
                targetRotaitionValue.y = tempValue.y * trackRotationFlag.y;
                targetRotaitionValue.z = tempValue.z * trackRotationFlag.z;
                currentRotationTransform.localRotation = Quaternion.Euler(targetRotaitionValue);
            }
            else
            {
                tempValue = targetTrackRotationTransform.rotation.eulerAngles;
                targetRotaitionValue.x = tempValue.x * trackRotationFlag.x;
                targetRotaitionValue.y = tempValue.y * trackRotationFlag.y;
                targetRotaitionValue.z = tempValue.z * trackRotationFlag.z;
                currentRotationTransform.rotation = Quaternion.Euler(targetRotaitionValue);
            }
            
        }
        
        
    }

}
