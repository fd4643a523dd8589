/*
 * A world-space button implementing IWorldButton that runs its listener's callback when OnClick is
 * called, and does nothing when no listener is set.
 */
using System;
using InteractableInterface.StandartView;
using Survival.Widgets.UI.Button.Interfaces;
using UnityEngine;

namespace Survival.Widgets.UI.Button {
	public class UIWorldButton : MonoBehaviour, IWorldButton {
		private Action _onClick;

		public void Listen(Action onClick) {
			_onClick = onClick;
		}

		public void Unlisten() {
			_onClick = null;
		}

		public void OnClick() {
			if (_onClick != null)
				_onClick();
		}
	}
}
