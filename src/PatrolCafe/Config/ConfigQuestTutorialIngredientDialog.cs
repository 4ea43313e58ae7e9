/*
 * Serializable pairing of an ingredient id with a tutorial dialog value.
 */
using System;

namespace PatrolCafe.Config
{
    [Serializable]
    public class ConfigQuestTutorialIngredientDialog
    {
        public IngredientId Id;
        public Quests.TutorialDialogs Dialog;
    }
}
