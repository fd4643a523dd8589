/*
 * Sets an image's sprite to the Resources asset at the given path.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Other.UISupport
{
    public static class UISupport
    {
        public static void SetSprite(Image image, string name)
        {
            image.sprite = Resources.Load<Sprite>(name);
        }
    }
}
