using UnityEngine;

namespace Survival.Map
{
    public class SidePanelManager : MonoBehaviour
    {
        public void Attach(Transform parent)
        {
            transform.SetParent(parent);
        }

        /// <summary>
        /// Over the screen, or, while a window is shown, just under it (the last sibling).
        /// </summary>
        public void SetSubling(bool showWindow)
        {
            transform.SetAsLastSibling();

            if (showWindow)
                transform.SetSiblingIndex(transform.GetSiblingIndex() - 1);
        }

        /// <summary>
        /// The panel's own buttons open windows that are not part of the main screen.
        /// </summary>
        public void Listen()
        {
        }

        public void Unlisten()
        {
        }
    }
}
