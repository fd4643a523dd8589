/*
 * Declares Listen with a click action, Unlisten and OnClick for button implementations.
 */
using System;

namespace Survival.Widgets.UI.Button.Interfaces {
	public interface IWorldButton {
		void Listen(Action onClick);
		void Unlisten();
		void OnClick();
	}
}
