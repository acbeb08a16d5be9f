/*
 * Only data: an isRotated flag and a private transform field, with no methods.
 */
using UnityEngine;

public class StopPole : MonoBehaviour {

    private Transform mTransform;
    public bool isRotated;
}
