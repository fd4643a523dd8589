/*
 * A tab that sends its uid to a listener on pointer up, and highlights itself when CheckSwitch is
 * given its own uid.
 */
using System;
using InteractableInterface.StandartView;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Survival.Widgets.UI.Button {
	public class UITabSwitch : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
		[SerializeField] private string _uid;
		[SerializeField] private Image _highlight;

		private Action<string> _onClick;

		public string Uid => _uid;
		
		public void Listen(Action<string> onClick) {
			_onClick = onClick;
		}

		public void Unlisten() {
			_onClick = null;
		}

		private void ChooseSwitch() {
			_highlight.enabled = true;
		}

		private void ResetSwitch() {
			_highlight.enabled = false;
		}

		/// <summary>
		/// On a match the highlight turns on and a click is sent to the InteractableComponent on
		/// the same object; any other uid removes the highlight.
		/// </summary>
		public void CheckSwitch(string uid) {
			if(_uid == uid) {
				ChooseSwitch();
				GetComponent<InteractableComponent>().OnPointerClick(null);
			}
			else {
				ResetSwitch();
			}
		}

		/// <summary>
		/// Kept empty because EventSystem sends pointer up only to objects that handle pointer
		/// down.
		/// </summary>
		public void OnPointerDown(PointerEventData eventData) {}

		public void OnPointerUp(PointerEventData eventData) {
			if(_onClick != null)
				_onClick(_uid);
		}
	}
}
