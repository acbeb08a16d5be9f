using UnityEngine;
using System.Collections.Generic;

namespace milaTor.Widget
{
    /// <summary>
    /// The panels are this object's children, each named after its WidgetName. Push shows a panel
    /// and puts it on the stack.
    /// </summary>
    public class WidgetManager : wSingleton<WidgetManager>
    {
        public List<GameObject> stack = new List<GameObject>();

        public int nowStackSize
        {
            get { return stack.Count; }
        }

        /// <summary>
        /// hideLast hides the panel that was on top; clearStack empties the stack first;
        /// allowRepeat pushes a panel that is already on the stack again instead of moving it up.
        /// </summary>
        public void Push(WidgetName widgetName, bool show, bool hideLast = false, bool clearStack = false, bool allowRepeat = false)
        {
            Transform panel = transform.Find(widgetName.ToString());
            if (panel == null)
            {
                Debug.Log("No widget " + widgetName);
                return;
            }
            if (clearStack)
            {
                stack.Clear();
            }
            if (hideLast && stack.Count > 0)
            {
                stack[stack.Count - 1].SetActive(false);
            }
            if (!allowRepeat)
            {
                stack.Remove(panel.gameObject);
            }
            stack.Add(panel.gameObject);
            panel.gameObject.SetActive(show);
        }
    }
}
