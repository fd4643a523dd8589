using System;

namespace Survival.Drawers {
	public class ArmsDrawer {
		/// <summary>
		/// Raised with the reload's seconds when a reload starts.
		/// </summary>
		public static event Action<float> Reload;

		public void StartReload(float seconds) {
			Reload?.Invoke(seconds);
		}
	}
}
