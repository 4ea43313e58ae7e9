/*
 * Abstract named config for one quest, holding an id, lists of actions and conditions, an
 * ingredient-chance override and a story-note lock key. Each setter returns early when the value
 * is equal, comparing by value for the id and key and by reference for the lists and the override.
 * Otherwise it calls SetChanged, so only real edits raise the change flag. The list getters never
 * return null, and the override getter lifts changes made inside the nested setting up to the
 * quest.
 */
using System.Collections.Generic;
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    public abstract class BaseConfigQuest : ConfigNamed
    {
        [SerializeField]
        private QuestIds _id;
        
        [SerializeField]
        private List<BaseConfigQuestAction> _actions;
        [SerializeField]
        private List<BaseConfigQuestCondition> _conditions;

        [SerializeField]
        private OverrideIngredientChancesSetting _ingredientChancesSetting;

        [SerializeField]
        private string _storyNoteLockKey;
        
        public QuestIds Id
        {
            get { return _id; }
            set
            {
                if (_id == value)
                    return;

                _id = value;
                SetChanged();
            }
        }

        public string StoryNoteLockKey
        {
            get { return _storyNoteLockKey; }
            set
            {
                if (value == _storyNoteLockKey)
                    return;

                _storyNoteLockKey = value;
                SetChanged();
            }
        }

        public List<BaseConfigQuestAction> Actions
        {
            // A null list is filled through the Actions setter, so the first read of an unset list
            // also marks the quest changed.
            get { return _actions ?? (Actions = new List<BaseConfigQuestAction>()); }
            set
            {
                if (ReferenceEquals(value, _actions))
                    return;

                _actions = value;
                SetChanged();
            }
        }

        public List<BaseConfigQuestCondition> Conditions
        {
            get { return _conditions ?? (Conditions = new List<BaseConfigQuestCondition>()); }
            set
            {
                if (ReferenceEquals(value, _conditions))
                    return;

                _conditions = value;
                SetChanged();
            }
        }

        public OverrideIngredientChancesSetting IngredientChancesSetting
        {
            get
            {
                // Edits made inside the nested setting show up here on the next read: its flag is
                // cleared and the quest's flag is set instead.
                if (_ingredientChancesSetting.IsChanged)
                {
                    _ingredientChancesSetting.ResetChanged();
                    SetChanged();
                }
                
                return _ingredientChancesSetting;
            }
            set
            {
                if (ReferenceEquals(value, _ingredientChancesSetting))
                    return;
                
                _ingredientChancesSetting = value;
                SetChanged();
            }
        }
    }
}
