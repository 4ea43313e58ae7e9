/*
 * Builds the debug quest browser: one button per storyline and, for each storyline, a grid of
 * quest buttons headed by an Infinite entry. Only the selected storyline's quests are visible.
 * Clicking a quest sets SelectedQuestInfo for the selected storyline, and the complete button
 * raises a flag. DoUpdate clears both, so callers must read them between a click and the next
 * DoUpdate.
 */
using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC;
using PatrolCafe.Config.Quests;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui.DebugWindow
{
	public class DebugWindowQuestView : BaseViewMonoBehaviour
	{
		[SerializeField] 
		private DebugStorylineView _prefabStorylineView;
		[SerializeField] 
		private DebugQuestView _prefabQuestView;
		
		[SerializeField]
		private VerticalLayoutGroup _rootStorylines;
		[SerializeField]
		private GridLayoutGroup _rootQuests;
		
		[SerializeField]
		private Text _textCurrentQuest;
		
		[SerializeField]
		private Button _buttonCompleteCurrentQuest;

		/// <summary>
		/// Quest views per storyline. GetViewsOfStoryline creates entries on demand, so any id,
		/// even None, yields a list.
		/// </summary>
		private readonly Dictionary<StorylineIds, List<DebugQuestView>> _questViews = new Dictionary<StorylineIds, List<DebugQuestView>>();
		private StorylineIds _selectedStorylineId;
		
		private StorylineIds SelectedStorylineId
		{
			get => _selectedStorylineId;
			// Hides the old storyline's quests, skipping None, which is the initial value. It then
			// shows the new storyline's quests and scrolls the grid back to the top. Reselecting
			// the same storyline hides and then shows the same views.
			set
			{
				if (_selectedStorylineId != StorylineIds.None)
					SetQuestsOfStorylineActive(_selectedStorylineId, false);
				
				_selectedStorylineId = value;
				SetQuestsOfStorylineActive(_selectedStorylineId, true);
				SetQuestsRootPositionAtTop();
			}
		}
		
		public QuestInfo SelectedQuestInfo { get; private set; }
		public bool IsButtonCompleteCurrentQuestClicked { get; private set; }

		private void Awake()
		{
			_buttonCompleteCurrentQuest.onClick.AddListener(() => { IsButtonCompleteCurrentQuestClicked = true; });
		}
		
		public override void DoUpdate()
		{
			base.DoUpdate();
			
			if (!SelectedQuestInfo.IsEmpty)
				SelectedQuestInfo = QuestInfo.Empty;

			IsButtonCompleteCurrentQuestClicked = false;
		}

		public void SetCurrentQuestId(QuestIds questId)
		{
			_textCurrentQuest.text = questId.ToString();
		}

		public void Init(List<ConfigStoryline> storylines)
		{
			foreach (var storylineSettings in storylines)
			{
				var storylineView = Instantiate(_prefabStorylineView, _rootStorylines.transform);
				var storylineId = storylineSettings.Id;
				
				storylineView.Text.text = storylineId.ToString();
				// storylineId is a local of each iteration, so every listener keeps its own id.
				storylineView.Button.onClick.AddListener(() => { OnClickStoryline(storylineId); });
				
				var storylineQuestViews = GetViewsOfStoryline(storylineId);
				// Infinite always comes first in each storyline's list; a repeated storyline id
				// appends to the same list.
				storylineQuestViews.Add(CreateQuestView(QuestIds.Infinite));
				foreach (var questSettings in storylineSettings.Quests)
				{
					storylineQuestViews.Add(CreateQuestView(questSettings.Id));
				}
				
				// Every storyline starts hidden; the selection after the loop shows the first one.
				SetQuestsOfStorylineActive(storylineId, false);
			}
			
			var rootStorylinesTransform = _rootStorylines.GetComponent<RectTransform>();
			// Sizes the storyline column to fit its buttons: (prefab height + spacing) × count +
			// vertical padding. For example, 40 px height, 10 spacing, 3 storylines and 20 padding
			// give 170.
			rootStorylinesTransform.sizeDelta = new Vector2(rootStorylinesTransform.sizeDelta.x, (_prefabStorylineView.GetComponent<RectTransform>().sizeDelta.y + _rootStorylines.spacing) 
			                                                                                   * storylines.Count + _rootStorylines.padding.vertical);
			
			// With no storylines nothing gets selected and no quest views exist.
			if (storylines.Any())
				SelectedStorylineId = storylines.First().Id;
		}

		private void OnClickStoryline(StorylineIds storylineId)
		{
			SelectedStorylineId = storylineId;
		}
		
		private void OnClickQuest(QuestIds questId)
		{
			SelectedQuestInfo = new QuestInfo(SelectedStorylineId, questId);
		}

		private List<DebugQuestView> GetViewsOfStoryline(StorylineIds storylineId)
		{
			if (!_questViews.ContainsKey(storylineId)) 
				_questViews.Add(storylineId, new List<DebugQuestView>());

			return _questViews[storylineId];
		}
		
		private void SetQuestsOfStorylineActive(StorylineIds storylineId, bool active)
		{
			var questViews = GetViewsOfStoryline(storylineId);
			foreach (var view in questViews)
			{
				view.gameObject.SetActive(active);
			}
		}
		
		private void SetQuestsRootPositionAtTop()
		{
			var rectTransform = _rootQuests.GetComponent<RectTransform>();
			// Resets only the vertical offset and keeps the horizontal one.
			rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, 0);
		}

		private DebugQuestView CreateQuestView(QuestIds qiestId)
		{
			var questView = Instantiate(_prefabQuestView, _rootQuests.transform);

			questView.Text.text = qiestId.ToString();
			questView.Button.onClick.AddListener(() => { OnClickQuest(qiestId); });
			
			return questView;
		}
	}
}
