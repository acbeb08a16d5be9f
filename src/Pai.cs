/*
 * Pulses its renderer's own material color toward half white and back, forever. In the editor it
 * draws a yellow sphere of radius 5 at its position.
 */
using UnityEngine;
using DG.Tweening;

public class Pai : MonoBehaviour
{
    public Material mat;
    static bool show = true;
    void Start()
    {
        mat = GetComponent<Renderer>().material;
        mat.DOColor(Color.white * 0.5f, 0.8f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
    }

    void Update()
    {

    }

    void OnDrawGizmos()
    {
        if (show)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(transform.position, 5);
        }
    }
}
