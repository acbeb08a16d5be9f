/*
 * Draws a "Wireframe" toggle near the bottom-left corner. The toggle turns this object's
 * MeshRenderer and its active children's MeshRenderers on or off. The object is deactivated when
 * the graphics shader level is below 40.
 */
using UnityEngine;

public class Wireframe : MonoBehaviour
{
    void Start()
    {
        if (SystemInfo.graphicsShaderLevel < 40)
            gameObject.SetActive(false);
    }

    void OnGUI()
    {
        var buttonSize = new Vector2(180, 16);
        var buttonPos = new Vector2(10, 10);
        Rect rect = new Rect();
        rect.size = buttonSize;
        // GUI y grows downward, so this puts the 16-pixel button 10 pixels above the bottom edge.
        rect.position = new Vector2(buttonPos.x, Screen.height - buttonSize.y - buttonPos.y);
        var renderer = GetComponent<MeshRenderer>();
        // The toggle reads its state from the renderer each frame, so it follows external changes
        // too.
        var wasWireframe = renderer.enabled;
        var isWireframe = GUI.Toggle(rect, wasWireframe, "Wireframe");
        if (isWireframe != wasWireframe)
        {
            renderer.enabled = isWireframe;
            foreach (MeshRenderer child in GetComponentsInChildren<MeshRenderer>())
            {
                child.enabled = isWireframe;
            }
        }
    }
}
