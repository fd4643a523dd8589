using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace InteractableInterface.StandartView {
	public class InteractableComponent : MonoBehaviour, IPointerClickHandler {
		[SerializeField] private UnityEvent _onClick = new UnityEvent();

		/// <summary>
		/// Widgets call this with null event data to simulate a click.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData) {
			_onClick.Invoke();
		}
	}
}
