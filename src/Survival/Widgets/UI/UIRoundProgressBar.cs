using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Widgets.UI {
	public class UIRoundProgressBar : MonoBehaviour {
		[SerializeField] private Image _fill;

		/// <summary>
		/// Fills from empty to full over the given seconds.
		/// </summary>
		public void StartProgress(float seconds) {
			_fill.fillAmount = 0f;
			_fill.DOFillAmount(1f, seconds);
		}
	}
}
