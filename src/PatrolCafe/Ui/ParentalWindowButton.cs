/*
 * Tracks pointer state for one parental-check button. HasPointer holds while the pointer is over
 * the button, and IsPointerDown holds between press and release; the button also carries the
 * localization key that describes it. The view counts a button as held only when both flags are
 * true.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace PatrolCafe.Ui
{
	public class ParentalWindowButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
	{
		[SerializeField]
		private string _localizationKey;
		
		public bool HasPointer { get; private set; }
		public bool IsPointerDown { get; private set; }
		public string LocalizationKey => _localizationKey;

		public void OnPointerEnter(PointerEventData eventData)
		{
			HasPointer = true;
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			HasPointer = false;
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			IsPointerDown = true;
		}
		
		public void OnPointerUp(PointerEventData eventData)
		{
			IsPointerDown = false;
		}
	}
}
