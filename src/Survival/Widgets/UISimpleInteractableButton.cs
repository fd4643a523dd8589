/*
 * A simple button that swaps the sprite of the Image on its own object between an active sprite
 * and an inactive one.
 */
using Survival.Widgets.UI.Button;
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Widgets {
	public class UISimpleInteractableButton : UISimpleButton {
		[SerializeField]
		private Sprite mDeactiveSprite;
		[SerializeField]
		private Sprite mActiveSprite;
		private Image _image;

		public void SetSpriteActive() {
			// The Image is fetched on each call.
			GetComponent<Image>().sprite = mActiveSprite;
		}
		public void SetSpriteDeactive() {
			GetComponent<Image>().sprite = mDeactiveSprite;
		}
	}
}
