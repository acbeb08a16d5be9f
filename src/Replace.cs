/*
 * On wake, moves itself to y 0 and spawns replaceObj there with the same rotation and parent. It
 * then destroys itself.
 */
using UnityEngine;

public class Replace : MonoBehaviour
{
    public GameObject replaceObj;
    void Awake()
    {
        Debug.Log("xdcfds");
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);

        GameObject tmp =  (GameObject)Instantiate(replaceObj,transform.position,transform.rotation);
        tmp.transform.parent = transform.parent;
        Destroy(gameObject);
    }
}
