/*
 * A simple button showing an icon set by sprite name and a timer text formatted by
 * TimeUtil.GetHMSFromSecons.
 */
using Acme.Utils;
using Other.UISupport;
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Widgets.UI.Button {
	public class TimeOfferButton : UISimpleButton {
		[SerializeField] private Image _icon;
		[SerializeField] private Text _timer;

		/// <summary>
		/// Exposes the base class's _uid.
		/// </summary>
		public string Uid => _uid;

		public void SetIcon(string icon) {
			UISupport.SetSprite(_icon, icon);
		}
		public void SetTime(long time) {
			_timer.text = TimeUtil.GetHMSFromSecons(time);
		}
	}
}
