/*
 * Lists the parental-check buttons and reports the indexes of buttons that are both hovered and
 * pressed. It also writes the target button's localized text with the duration formatted into it.
 */
using System.Linq;
using DRARITEC.MVC;
using UnityEngine;
using UnityEngine.UI;
using UnityUi.Localization;

namespace PatrolCafe.Ui
{
	public class ParentalWindowView : BaseWindowView
	{
		[SerializeField]
		private ParentalWindowButton[] _parentalButtons;
		[SerializeField]
		private Text _text;

		public int ButtonsCount => _parentalButtons.Length;

		/// <summary>
		/// Buttons that are not held map to -1 and are filtered out, so if only button 2 is held
		/// the result is [2].
		/// </summary>
		public int[] DownButtonIndexes => _parentalButtons.Select((b, i) => b.HasPointer && b.IsPointerDown ? i : -1).Where(i => i >= 0).ToArray();

		public void SetTargetIndex(int targetIndex, string duration)
		{
			var targetLocKey = _parentalButtons[targetIndex].LocalizationKey;
			var targetText = Localization.Get(targetLocKey);
			_text.text = string.Format(targetText, duration);
		}
	}
}
