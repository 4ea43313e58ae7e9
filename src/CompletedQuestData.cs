/*
 * Serializable record of one finished quest: the day counter value it was completed on, the quest
 * id and an optional item, all read back through getters.
 */
using System;
using PatrolCafe.Cafe.Items;
using PatrolCafe.Config.Quests;
using UnityEngine;

[Serializable]
public class CompletedQuestData
{
    [SerializeField] private int _day;
    [SerializeField] private QuestIds _questId;
    [SerializeField] private Items _item;

    public CompletedQuestData(int Day, QuestIds questId, Items item)
    {
        _day = Day;
        _questId = questId;
        _item = item;
    }

    public int Day => _day;
    public QuestIds QuestId => _questId;
    public Items Item => _item;
}
