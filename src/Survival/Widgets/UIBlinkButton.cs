/*
 * A simple button that fires Blink and Off triggers on the Animator it requires, which it fetches
 * in Awake.
 */
using UnityEngine;

namespace Survival.Widgets {
	[RequireComponent(typeof(Animator))]
	public class UIBlinkButton : Survival.Widgets.UI.Button.UISimpleButton {
		private Animator _animator;

		private void Awake() {
			_animator = GetComponent<Animator>();
		}

		public void Blink() {
			_animator.SetTrigger("Blink");
		}

		public void Off() {
			_animator.SetTrigger("Off");
		}
	}
}
