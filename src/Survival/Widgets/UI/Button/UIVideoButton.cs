/*
 * A blinking button with three alternative faces (video, dublons and no internet) and a cost text.
 * Initialize shows exactly one face.
 */
using Acme.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Widgets.UI.Button {
	public class UIVideoButton : UIBlinkButton {
		public enum ButtonType {None,Video,Dublons,NoInternet}
		
		[SerializeField] private GameObject _videoButton;
		[SerializeField] private GameObject _dublonsButton;
		[SerializeField] private GameObject _noInternetButton;
		[SerializeField] private Text _costText;


		/// <summary>
		/// Each case activates one face and deactivates the other two, so the result does not
		/// depend on earlier calls.
		/// </summary>
		public void Initialize(ButtonType type) {
			switch(type) {
				case ButtonType.Video:
					GameObjectHelpers.Activate(_videoButton);
					GameObjectHelpers.Deactivate(_dublonsButton);
					GameObjectHelpers.Deactivate(_noInternetButton);
					break;
				case ButtonType.Dublons:
					GameObjectHelpers.Deactivate(_videoButton);
					GameObjectHelpers.Activate(_dublonsButton);
					GameObjectHelpers.Deactivate(_noInternetButton);
					break;

				case ButtonType.NoInternet:
					GameObjectHelpers.Deactivate(_videoButton);
					GameObjectHelpers.Deactivate(_dublonsButton);
					GameObjectHelpers.Activate(_noInternetButton);
					break;
					
				// None, or any value outside the enum, throws and leaves the faces as they were.
				default:
					throw new System.Exception("Неправильный тип данных");
			}
		}

		/// <summary>
		/// The cost is written as plain integer text; for example, 50 shows "50".
		/// </summary>
		public void SetCost(int cost) {
			_costText.text = cost.ToString();
		}
	}
}
