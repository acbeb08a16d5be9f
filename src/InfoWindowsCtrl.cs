/*
 * Builds the dialog at runtime from bare GameObjects: each text is a child named after its label,
 * and each button is such a text with a Button added. Closing destroys the window object, and its
 * children with it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// A message dialog built in code: the message with Yes and No, or with OK alone. Yes sends the
/// callback method to the target; every button closes the dialog.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    public GameObject target;
    public string callBackMethod;

    public static void AddInfo(GameObject target, string message, string callBackMethod = "", bool onlyOk = false)
    {
        InfoWindowsCtrl window = new GameObject("InfoWindows").AddComponent<InfoWindowsCtrl>();
        window.target = target;
        window.callBackMethod = callBackMethod;
        // The message text is added before the buttons, so it comes first among the window's
        // children.
        AddText(window.transform, "Message", message);
        if (onlyOk)
        {
            AddButton(window.transform, "OK", window.Close);
        }
        else
        {
            AddButton(window.transform, "Yes", window.OnYes);
            AddButton(window.transform, "No", window.Close);
        }
    }

    public static Text AddText(Transform parent, string name, string text)
    {
        GameObject textObject = new GameObject(name);
        textObject.transform.SetParent(parent);
        Text label = textObject.AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static void AddButton(Transform parent, string name, UnityAction onClick)
    {
        // The label is also the object's name, so "Yes" makes a child named "Yes" that shows
        // "Yes".
        AddText(parent, name, name).gameObject.AddComponent<Button>().onClick.AddListener(onClick);
    }

    void OnYes()
    {
        // With the default empty callBackMethod or no target, Yes only closes the dialog, just as
        // No does.
        if (!string.IsNullOrEmpty(callBackMethod) && target != null)
        {
            target.SendMessage(callBackMethod);
        }
        Close();
    }

    void Close()
    {
        Destroy(gameObject);
    }
}
