/*
 * A simple button whose Listen also sets the press scale and press time from its serialized
 * values.
 */
using System;
using UnityEngine;

namespace Survival.Widgets.UI.Button {
	public class UIButtonForMainScreenPanel : UISimpleButton {

		[SerializeField] private float _scale;
		[SerializeField] private float _time;

		public override void Listen(Action click) {
			base.Listen(click);
			// These are applied again on every Listen call.
			PRESS_SCALE = _scale;
			PRESS_TIME = _time;
		}
	}
}
