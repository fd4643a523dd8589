/*
 * A simple button with a selection marker that can be toggled and that is hidden after each click.
 */
using InteractableInterface.StandartView;
using UnityEngine;

namespace Survival.Widgets.UI.Button {
	public class UISelectorButton : UISimpleButton {
		[SerializeField] private InteractableSelecter _selecter;

		public void ShowSelect(bool show) {
            // Unity's overloaded null check makes calls on a destroyed button do nothing.
            if (this == null || gameObject == null || _selecter == null) return;
			_selecter.gameObject.SetActive(show);
		}

		protected override void Click() {
			base.Click();
			ShowSelect(false);
		}
	}
}
