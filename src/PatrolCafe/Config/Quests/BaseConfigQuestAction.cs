/*
 * Abstract base that quest action configs derive from; it adds no members of its own.
 */
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests {
    public abstract class BaseConfigQuestAction : ConfigChangable { }
}
