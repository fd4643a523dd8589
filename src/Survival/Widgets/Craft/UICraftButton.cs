/*
 * A craft button that handles clicks only when it is active and not already playing. On such a
 * click it fires the animator's Action trigger and the start callback. It reports completion
 * through a second callback, either from OnAnimationDone or from Unlisten if the animation is
 * still running.
 */
using System;
using DG.Tweening;
using Survival.Widgets.UI.Button;
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Widgets.Craft {
	public class UICraftButton : UISimpleButton {
		[SerializeField] private Animator _anim;
		[SerializeField] private Sprite _active;
		[SerializeField] private Sprite _deactive;
		[SerializeField] private Image _image;
		[SerializeField] private Text _label;
		[SerializeField] private Color _activeColor;
		[SerializeField] private Color _inactiveColor;
		
		private bool _isActive;
		private Action _onCraftStart;
		/// <summary>
		/// Starts as an empty delegate so OnAnimationDone and Unlisten can call it before Listen
		/// has run.
		/// </summary>
		private Action _actionDone = delegate { };

		public bool Playing { get; private set; }

		public void Activate() {
			_isActive = true;
			_image.sprite = _active;
			_label.DOColor(_activeColor, 0.25f);
		}

		public void Deactivate() {
			_isActive = false;
			_image.sprite = _deactive;
			_label.DOColor(_inactiveColor, 0.25f);
		}

		public void Listen(Action onCraftStart, Action onClick) {
			// Clicks are routed through AnimateCraft, so its active and Playing checks guard every
			// start.
			OnClick = AnimateCraft;
			_onCraftStart = onCraftStart;
			_actionDone = onClick;
		}

		public override void Unlisten() {
			base.Unlisten();

			// A craft stopped mid-play still gets its completion call once before the callback is
			// reset to a no-op.
			if(Playing) {
				Playing = false;
				_actionDone();
			}

			_actionDone = delegate { };
		}

		public void AnimateCraft() {
			if(!_isActive)
				return;

			if(Playing)
				return;
			Playing = true;
			_anim.SetTrigger("Action");
			_onCraftStart();
		}

		private void OnAnimationDone() {
			Playing = false;
			_actionDone();
		}
	}
}
