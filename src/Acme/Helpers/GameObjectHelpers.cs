/*
 * Extension shorthands that switch a game object on or off. The Component forms act on the
 * component's whole object, so every component on it goes along.
 */
using UnityEngine;

namespace Acme.Helpers
{
    public static class GameObjectHelpers
    {
        public static void Activate(this GameObject gameObject)
        {
            gameObject.SetActive(true);
        }

        public static void Deactivate(this GameObject gameObject)
        {
            gameObject.SetActive(false);
        }

        public static void Activate(this Component component)
        {
            component.gameObject.Activate();
        }

        public static void Deactivate(this Component component)
        {
            component.gameObject.Deactivate();
        }
    }
}
