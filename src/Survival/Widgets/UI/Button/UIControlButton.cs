/*
 * An action button that shows an item sprite, a blink animation, a border color for the main
 * button, a durability fill and an ammo count.
 */
using Survival.Drawers;
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Widgets.UI.Button {
    public class UIControlButton : UIActionButton {
        [SerializeField] private Image _image;
        [SerializeField] private Image _border;
        [SerializeField] private Animator _animator;
        [SerializeField] private Image _durabilityImage;
        [SerializeField] private Gradient _damageColor;

        [Header("Ammo")]
        [SerializeField] private GameObject _ammoPanel;
        [SerializeField] private Text _amountAmmoText;

        private Color _activeColor = new Color(219 / 255f, 164 / 255f, 53 / 255f); 
        private Color _nonActiveColor = new Color(180 / 255f, 180 / 255f, 180 / 255f);
        /// <summary>
        /// A half-transparent grey, used when SetSprite is called with use set to true.
        /// </summary>
        private Color _useColor = new Color(128 / 255f, 128 / 255f, 128 / 255f, 128 / 255f);

        public void SetSprite(Sprite sprite, bool use) {
            _image.sprite = sprite;
            // White tints the sprite with no color change.
            _image.color = use ? _useColor : Color.white;
        }

        public void Blink(bool cond) {
            // Does nothing while the image is inactive or disabled, or when there is no animator.
            if (!_image.isActiveAndEnabled) return;
            if (_animator == null) return;
            _animator.SetBool("Cond", cond);
        }

        public void SetButtonMain(bool cond) {
            _border.color = cond ? _activeColor : _nonActiveColor;
        }

        public void SetDurability(float durability) {
            // The fill is hidden at zero or below. The value serves as both fill amount and
            // gradient position, so it is meant to be in 0–1: for example, 0.25 fills a quarter
            // and takes the gradient's color at 25%.
            _durabilityImage.gameObject.SetActive(durability > 0f);
            _durabilityImage.fillAmount = durability;
            _durabilityImage.color = _damageColor.Evaluate(durability);
        }

        public void SetAmmo(int amountAmmo) {
            // Buttons without ammo widgets ignore the call.
            if (_ammoPanel == null || _amountAmmoText == null) return;
            // -1 hides the panel; any other value, including 0, shows it with that number.
            _ammoPanel.SetActive(amountAmmo != -1);
            _amountAmmoText.text = amountAmmo.ToString();
        }
    }
}
