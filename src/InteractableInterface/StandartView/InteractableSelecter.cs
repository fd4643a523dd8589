using UnityEngine;

namespace InteractableInterface.StandartView {
	/// <summary>
	/// The selection frame of a selectable button.
	/// </summary>
	public class InteractableSelecter : MonoBehaviour {
	}
}
