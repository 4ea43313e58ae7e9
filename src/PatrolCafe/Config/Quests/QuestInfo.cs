/*
 * Immutable value that pairs a storyline id with a quest id and offers an emptiness check and a
 * readable ToString.
 */
using Newtonsoft.Json;

namespace PatrolCafe.Config.Quests
{
    public struct QuestInfo
    {
        private readonly QuestIds _questId;
        private readonly StorylineIds _storylineId;

        public QuestInfo(StorylineIds storylineId, QuestIds questId)
        {
            _questId = questId;
            _storylineId = storylineId;
        }

        public QuestIds QuestId
        {
            get { return _questId; }
        }

        public StorylineIds StorylineId
        {
            get { return _storylineId; }
        }

        /// <summary>
        /// The value counts as empty when either id is None, not only when both are.
        /// </summary>
        public bool IsEmpty
        {
            get { return _questId == QuestIds.None || _storylineId == StorylineIds.None; }
        }

        public static QuestInfo Empty
        {
            // Builds a fresh value with both ids set to None each time it is read.
            get { return new QuestInfo(StorylineIds.None, QuestIds.None); }
        }

        public override string ToString()
        {
            return string.Format("StorylineId = {0}, questId = {1}", _storylineId, _questId);
        }
    }
}
