/*
 * Named config holding a storyline id and a list of quests; the id setter tracks changes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    public class ConfigStoryline : ConfigNamed
    {
        [SerializeField]
        private StorylineIds _id;
        
        [SerializeField] 
        private List<BaseConfigQuest> _quests;

        public StorylineIds Id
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
        
        public List<BaseConfigQuest> Quests                        
        {                                                 
            // Both the lazy empty list and the setter write the field without calling SetChanged,
            // so replacing the quests is not flagged.
            get { return _quests ?? (_quests = new List<BaseConfigQuest>()); }         
            set { _quests = value; }                                
        }                 
    }
}
