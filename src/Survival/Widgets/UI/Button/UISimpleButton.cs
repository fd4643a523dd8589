using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Survival.Widgets.UI.Button {
	/// <summary>
	/// The press scales the button to PRESS_SCALE over PRESS_TIME; the release scales it back and
	/// runs the listener.
	/// </summary>
	public class UISimpleButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
		[SerializeField] protected string _uid;

		protected Action OnClick = delegate { };
		protected float PRESS_SCALE = 0.9f;
		protected float PRESS_TIME = 0.1f;

		public virtual void Listen(Action click) {
			OnClick = click;
		}

		public virtual void Unlisten() {
			OnClick = delegate { };
		}

		protected virtual void Click() {
			OnClick();
		}

		public void OnPointerDown(PointerEventData eventData) {
			transform.DOScale(PRESS_SCALE, PRESS_TIME);
		}

		public void OnPointerUp(PointerEventData eventData) {
			transform.DOScale(1f, PRESS_TIME);
			Click();
		}
	}
}
