/*
 * Shows a title and a message with either a single OK button or an OK and Cancel pair, and exposes
 * clicks as flags. Button listeners set the flags, and DoUpdate clears them after the base update,
 * so a click is visible only until the next DoUpdate.
 */
using DRARITEC.MVC;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
	public class MessageWindowView : BaseWindowView
	{
		[SerializeField]
		private Text _textTitle;
		[SerializeField]
		private Text _textMessage;

		[SerializeField] [Space]
		private Button _buttonOkSingle;
		
		[SerializeField] [Space]
		private Button _buttonOk;
		[SerializeField]
		private Button _buttonCancell;

		public bool IsButtonClickedOk { get; private set; }
		public bool IsButtonClickedCancell { get; private set; }

		protected override void Awake()
		{
			base.Awake();

			_buttonOkSingle.onClick.AddListener(() => IsButtonClickedOk = true);
			_buttonOk.onClick.AddListener(() => IsButtonClickedOk = true);
			_buttonCancell.onClick.AddListener(() => IsButtonClickedCancell = true);
		}

		public override void DoUpdate()
		{
			base.DoUpdate();
			
			IsButtonClickedCancell = false;
			IsButtonClickedOk = false;
		}

		public void SetCanCancell(bool canCancell)
		{
			// Only one layout shows at a time: canCancell true shows OK and Cancel, and false
			// shows only the single OK.
			_buttonOkSingle.gameObject.SetActive(!canCancell);
			_buttonOk.gameObject.SetActive(canCancell);
			_buttonCancell.gameObject.SetActive(canCancell);
		}

		public void SetTexts(string title, string message)
		{
			_textTitle.text = title;
			_textMessage.text = message;
		}
	}
}
