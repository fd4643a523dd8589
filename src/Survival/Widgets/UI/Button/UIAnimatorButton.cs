/*
 * A selector button that is shown and hidden through the Show and Hide animator triggers.
 * ChangeView hides it, runs a callback after the hide, then shows it again.
 */
using System;
using UnityEngine;

namespace Survival.Widgets.UI.Button {
	[RequireComponent(typeof(Animator))]
	public class UIAnimatorButton : UISelectorButton {
		private Animator _showAnimator;
		private Action _onChange;
		private Action _onEndHide;

		private void Awake() {
            if (this != null && gameObject != null) _showAnimator = gameObject.GetComponent<Animator>();
		}

		public void Show(bool state, Action onEndHide = null) {
			// Show may be called before Awake, so it fetches the Animator itself.
			if(_showAnimator == null) Awake();
			if(_showAnimator == null) return;

			// With the animator inactive, visibility switches at once, a hide ends at once and this
			// call's onEndHide is dropped.
			if(!_showAnimator.isActiveAndEnabled) {
				gameObject.SetActive(state);
				if(!state) EndHide();
				return;
			}
			_onEndHide = onEndHide;
			
			// Activated before the trigger so the animator can play Show; a hide leaves the object
			// active until EndHide deactivates it.
			if (state) 
				gameObject.SetActive(true); 

			_showAnimator.SetTrigger(!state ? "Hide" : "Show");
		}

		public void ChangeView(Action onChange) {
			_onChange = onChange;
			Show(false);
		}

		/// <summary>
		/// Deactivates the object, runs and clears any pending hide callback, then handles any
		/// ChangeView callback.
		/// </summary>
		private void EndHide() {
			gameObject.SetActive(false);

			if(_onEndHide != null) {
				_onEndHide();
				_onEndHide = null;
			}

			if(_onChange != null) {
				_onChange();
				// Cleared before Show(true), so a later hide does not repeat the view change.
				_onChange = null;
				Show(true);
			}
		}
	}
}
