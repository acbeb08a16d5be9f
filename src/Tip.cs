/*
 * Sets TimeManager.scale to 0 when shown. After one second, a click destroys the tip and sets the
 * scale back to 1.
 */
using UnityEngine;
using DG.Tweening;

public class Tip : MonoBehaviour
{

    public bool readOver;
    void Start()
    {
        DOVirtual.DelayedCall(1f,ReadOver);
        TimeManager.scale = 0;
    }
    void ReadOver()
    {
        readOver = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (readOver && Input.GetMouseButtonDown(0))
        {
            Destroy(gameObject);
            TimeManager.scale = 1;
        }
    }
}
