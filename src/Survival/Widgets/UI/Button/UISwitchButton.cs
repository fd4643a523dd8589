/*
 * A simple button that shows either its enabled object or its disabled object, never both.
 */
using UnityEngine;

namespace Survival.Widgets.UI.Button {
	public class UISwitchButton : UISimpleButton {
		[SerializeField] private GameObject _enabled;
		[SerializeField] private GameObject _disabled;
		
		public void Set(bool enable) {
			_enabled?.SetActive(enable);
			_disabled?.SetActive(!enable);
		}
	}
}
