/*
 * Tracks a drag that begins over an inventory cell. When that drag ends over an object that has an
 * ItemDropZone, is named ItemDropZone and has a listener, it runs that zone's OnDrop.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Survival.Widgets.UI {
	public class ItemDropZone : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler {
		private const string CELL_NAME 			= "Inventory_Cell(Clone)";
		private const string DROP_ZONE_NAME = "ItemDropZone";

		public Action OnDrop;

		private bool _isDrag;

		public void Listen(Action onDrop) {
			OnDrop = onDrop;
		}

		public void Unlisten() {
			OnDrop = null;
		}

		public void OnEndDrag(PointerEventData eventData) {
			if(!_isDrag)
				return;
			_isDrag = false;

			// The target is the object under the pointer when the drag ends, so it can be a
			// different zone from the one that saw the drag start.
			var item = eventData.pointerEnter;

            if (item == null) return;

            var zone = item.GetComponent<ItemDropZone>();

			if(zone == null || !zone.name.Equals(DROP_ZONE_NAME) || zone.OnDrop == null)
				return;

			zone.OnDrop();
		}

		public void OnBeginDrag(PointerEventData eventData) {
			// Only drags beginning over an object named as a cloned inventory cell are tracked.
			if(eventData == null || eventData.pointerEnter == null || !eventData.pointerEnter.name.Equals(CELL_NAME))
				return;
			_isDrag = true;
		}

		#region Ignored
		/// <summary>
		/// Implementing IDragHandler is what lets EventSystem send begin and end drag events here.
		/// </summary>
		public void OnDrag(PointerEventData eventData) {}
		#endregion
	}
}
