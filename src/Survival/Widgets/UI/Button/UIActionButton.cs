/*
 * An animator button that subscribes to ArmsDrawer.Reload for half a second after each press, so
 * it can start its round reload bar. If the pointer leaves while the button is held, it forwards a
 * click to its InteractableComponent.
 */
using DG.Tweening;
using InteractableInterface.StandartView;
using Survival.Drawers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Survival.Widgets.UI.Button {
    public class UIActionButton : UIAnimatorButton, IPointerDownHandler, IPointerExitHandler, IPointerEnterHandler {
        [SerializeField] private UIRoundProgressBar _reload;

        private InteractableComponent _interactable;
        private bool _isDown;

        private void Start() {
            _interactable = GetComponent<InteractableComponent>();
        }

        public void OnPointerEnter(PointerEventData eventData) {
        }

        public void OnPointerExit(PointerEventData eventData) {
            if (!_isDown) {
                return;
            }
            // Leaving while held counts as a click; clearing _isDown afterwards limits this to one
            // click per press.
            _interactable.OnPointerClick(null);
            _isDown = false;
        }

        /// <summary>
        /// Declared with new and listed again among the interfaces, so EventSystem calls this
        /// version, which then runs the base one.
        /// </summary>
        public new void OnPointerDown(PointerEventData eventData) {
            ArmsDrawer.Reload += StartReload;
            base.OnPointerDown(eventData);
            // The true flag makes DOTween ignore time scale, so the subscription lasts 0.5 s of
            // real time.
            DOVirtual.DelayedCall(0.5f, () => ArmsDrawer.Reload -= StartReload, true);
            _isDown = true;
        }

        private void StartReload(float delay) {
            // The bar is started only if it is assigned and visible in the hierarchy.
            if (_reload != null && _reload.gameObject.activeInHierarchy) {
                _reload.StartProgress(delay);
            }
        }
    }
}
