/*
 * Prefab holder exposing the label and button of one storyline entry.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui.DebugWindow
{
	public class DebugStorylineView : MonoBehaviour
	{
		[SerializeField] 
		private Text _text;
		[SerializeField] 
		private Button _button;
		
		public Text Text => _text;
		public Button Button => _button;
	}
}
