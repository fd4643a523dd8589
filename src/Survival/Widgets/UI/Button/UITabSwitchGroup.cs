/*
 * Passes listen, unlisten and selection calls on to each of its tabs, and shows or hides tabs by
 * uid.
 */
using System;
using UnityEngine;

namespace Survival.Widgets.UI.Button {
	public class UITabSwitchGroup : MonoBehaviour {
		[SerializeField] private UITabSwitch[] _switches;
	
		public void Listen(Action<string> onClick) {
			for(int i = 0;i < _switches.Length;i++)
				_switches[i].Listen(onClick);
		}

		public void Unlisten() {
			for(int i = 0;i < _switches.Length;i++)
				_switches[i].Unlisten();
		}

		/// <summary>
		/// Every tab checks the uid, so matching tabs light up and all others clear; an unknown uid
		/// clears them all.
		/// </summary>
		public void SetSwitch(string type) {
			for(int i = 0;i < _switches.Length;i++)
				_switches[i].CheckSwitch(type);
		}

		public void SetSwitchVisible(string type, bool active)
		{
			for (int i = 0; i < _switches.Length; i++) {
				// Every tab with that uid changes, not just the first.
				if (_switches[i].Uid == type)
					_switches[i].gameObject.SetActive(active);
			}
		}
		public void HideSwitches()
		{
			for (int i = 0; i < _switches.Length; i++) 
				_switches[i].gameObject.SetActive(false);
		}
	}
}
