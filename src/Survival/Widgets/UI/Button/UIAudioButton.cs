/*
 * A pointer-driven button. Pointer down reports a press with its event data. Pointer up counts as
 * a click: it plays an optional sound, runs the click callback and reports a release with null
 * event data.
 */
using System;
using Other;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace Survival.Widgets.UI.Button {
	public class UIAudioButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
		[SerializeField] private AudioClip _onClickSound;
	
		[Inject] private AudioPlayer _audioPlayer;

		/// <summary>
		/// Both callbacks start as no-ops, and Unlisten restores them, so Click and OnPointerDown
		/// can run before any Listen.
		/// </summary>
		private Action _callback = delegate { };
		private Action<bool, PointerEventData> _press = delegate { };

		public virtual void Listen(Action click) {
			_callback = click;
		}

		/// <summary>
		/// The press callback is replaced only by this overload; the other overloads keep whatever
		/// is already set.
		/// </summary>
		public virtual void Listen(Action click, Action<bool, PointerEventData> press) {
			_callback = click;
			_press = press;
		}

		public virtual void Listen<T>(Action<T> click, T arg) {
			// The argument is captured once and passed on every click.
			_callback = () => click(arg);
		}

		public virtual void Unlisten() {
			_callback = delegate { };
			_press = delegate { };
		}

		public void Click() {
			if(_onClickSound != null)
				_audioPlayer.Play(_onClickSound);
			_callback();
			_press(false, null);
		}

		public void OnPointerDown(PointerEventData eventData) {
			_press(true, eventData);
		}

		public void OnPointerUp(PointerEventData eventData) {
			
			Click();
		}
	}
}
