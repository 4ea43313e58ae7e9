/*
 * Tracks which storyline character is selected from button clicks, initializes magic item and
 * character entries by their type, and shows day notes from a pool of reused note objects. The
 * selection changes in DoUpdate but is only drawn when SetSelection is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe.Items;
using PatrolCafe.Config.Quests;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class StoryBookWindowView : BaseWindowView
    {
        [SerializeField] private StoryBookMagicItemView[] _magicItemViews;
        [SerializeField] private StoryBookCharactersView[] _characterViews;
        [SerializeField] private GameObject _noteObject;
        [SerializeField] private Transform _notesContent;

        /// <summary>
        /// Pool of every note object ever instantiated; inactive ones are free for reuse.
        /// </summary>
        private readonly List<GameObject> _notesContainer = new List<GameObject>();
        private StorylineIds _characterSelected = StorylineIds.Main;
        
        public StorylineIds CharacterSelected => _characterSelected;

        public StoryBookCharactersView[] CharacterViews => _characterViews;

        public override void DoUpdate()
        {
            base.DoUpdate();

            // When several character buttons report a click in the same update, the last in array
            // order wins. Each click flag is read before that view's own DoUpdate runs.
            foreach (var characterView in _characterViews)
            {
                if (characterView.IsButtonClick)
                {
                    _characterSelected = characterView.Type;
                }

                characterView.DoUpdate();
            }
        }
        
        public void InitItems(Items item, bool hasItem)
        {
            // SingleOrDefault throws if two views share the same type; a missing one is logged and
            // skipped.
            var itemView = _magicItemViews.SingleOrDefault(p => p.Type == item);

            if (itemView == null)
            {
                Debug.LogErrorFormat("Item view of {0} does not set", item);
                
                return;
            }

            itemView.Initialize(hasItem);
        }
        
        public void InitCharacters(StorylineIds id, bool isEnable, bool isComplete)
        {
            // Same lookup as for items: duplicates throw, a missing view is logged and skipped.
            var characterView = _characterViews.SingleOrDefault(p => p.Type == id);

            if (characterView == null)
            {
                Debug.LogErrorFormat("Character view of {0} does not set", id);
                
                return;
            }

            characterView.Initialize(isEnable, isComplete);
        }
        
        public void SetSelection()
        {
            foreach (var characterView in _characterViews)
            {
                characterView.SetSelected(characterView.Type == _characterSelected);
            }
        }
        
        public void ShowNote(int day, string noteText, Sprite itemSprite)
        {
            // The first inactive note is reused; only when all are active is a new one
            // instantiated, so the pool grows to the largest number of notes shown at once.
            var newNote = _notesContainer.FirstOrDefault(p => !p.activeSelf);

            if (newNote == null)
            {
                newNote = Instantiate(_noteObject, _notesContent);
                _notesContainer.Add(newNote);
            }
            else
            {
                newNote.SetActive(true);
            }

            // The note prefab must carry a StoryNotesView component.
            var noteView = newNote.GetComponent<StoryNotesView>();
            
            noteView.Init(day, noteText, itemSprite);
        }
        
        public void ClearNotes()
        {
            // Notes are deactivated, not destroyed, so ShowNote can reuse them.
            foreach (var note in _notesContainer)
            {
                note.SetActive(false);
            }
        }
    }
}
