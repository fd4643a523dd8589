/*
 * Base for window views; each subclass defines how it drops its listeners.
 */
using UnityEngine;

namespace Acme.Gui.Abstractions
{
    public abstract class AbstractWindowPrefab : MonoBehaviour
    {
        public abstract void Unlisten();
    }
}
