/*
 * Quest identifiers with explicit values, grouped by storyline: the tutorial and main days, then
 * the Foma, Yaga, Leshoi, Koshey and Vasilisa story days. Because the numbers are fixed, neither
 * declaration order nor day order decides them. Main_day3 is 6 but Main_day4 is 5, Main_day6 is 12
 * after Main_day8 at 11, and Main_day1 is 119, the highest value, declared last. No member has 2,
 * 4, 8, 9 or 100, so those numbers cast to QuestIds have no name. Infinite and StandardGuests are
 * negative and lie outside every story range.
 */
namespace PatrolCafe.Config.Quests
{
    public enum QuestIds
    {
            None = 0,
            Tutorial01 = 1,
            Main_day2 = 3,
            Main_day4 = 5,
            /// <summary>
            /// Main_day3 (6) is greater than Main_day4 (5), so sorting by value does not give
            /// main-day order.
            /// </summary>
            Main_day3 = 6,
            Main_day5 = 7,
            Main_day7 = 10,
            Main_day8 = 11,
            Main_day6 = 12,
            Main_day9 = 13,
            Main_day10 = 14,
            Main_day11 = 15,
            Main_day12 = 16,
            Main_day13 = 17,
            Main_day14 = 18,
            Main_day15 = 19,
            Main_day16 = 20,
            Main_day17 = 21,
            Main_day18 = 22,
            Main_day19 = 23,
            Main_day20 = 24,
            Main_day21 = 25,
            Main_day22 = 26,
            Main_day23 = 27,
            Main_day24 = 28,
            Main_day25 = 29,
            Main_day26 = 30,
            Main_day27 = 31,
            Main_day28 = 32,
            Main_day29 = 33,
            Main_day30 = 34,
            Main_day31 = 35,
            Main_day32 = 36,
            Main_day33 = 37,
            Main_day34 = 38,
            Main_day35 = 39,
            Main_day36 = 40,
            Main_day37 = 41,
            Main_day38 = 42,
            Main_day39 = 43,
            Main_day40 = 44,
            Main_day41 = 45,
            Main_day42 = 46,
            Main_day43 = 47,
            
            /// <summary>
            /// Foma story days take 48 to 57 in day order with no gaps.
            /// </summary>
            Foma_story_day1 = 48,
            Foma_story_day2 = 49,
            Foma_story_day3 = 50,
            /// <summary>
            /// Spelled with a lowercase f; Enum.Parse without ignoreCase matches only this
            /// spelling.
            /// </summary>
            foma_story_day4 = 51,
            Foma_story_day5 = 52,
            Foma_story_day6 = 53,
            Foma_story_day7 = 54,
            Foma_story_day8 = 55,
            Foma_story_day9 = 56,
            Foma_story_day10 = 57,

            Yaga_story_day1 = 58, //58
            Yaga_story_day2 = 59, //59
            Yaga_story_day3 = 60, //60
            Yaga_story_day4 = 61,  //61
            Yaga_story_day5 = 62, //62
            Yaga_story_day6 = 63, //63
            Yaga_story_day7 = 64, //64
            Yaga_story_day8 = 65, //65
            Yaga_story_day9 = 66, //66
            Yaga_story_day10 = 67,//67
            Yaga_story_day11 = 68,//68
            Yaga_story_day12 = 69,//69
            
            /// <summary>
            /// Leshoi story days continue straight after Yaga and take 70 to 83.
            /// </summary>
            Leshoi_story_day1 = 70,//70
            Leshoi_story_day2 = 71, //71
            Leshoi_story_day3 = 72, //72
            Leshoi_story_day4 = 73, //73
            Leshoi_story_day5 = 74, //74
            Leshoi_story_day6 = 75, //75
            Leshoi_story_day7 = 76, //76
            Leshoi_story_day8 = 77, //77
            Leshoi_story_day9 = 78, //78
            Leshoi_story_day10 = 79, //79
            Leshoi_story_day11 = 80, //80
            Leshoi_story_day12 = 81, //81
            Leshoi_story_day13 = 82, //82
            Leshoi_story_day14 = 83,
            
            /// <summary>
            /// Koshey story days take 84 to 99; the next value, 100, belongs to no member.
            /// </summary>
            Koshey_story_day1 = 84, //84
            Koshey_story_day2 = 85, //85
            Koshey_story_day3 = 86, //86
            Koshey_story_day4 = 87, //87
            Koshey_story_day5 = 88, //88 
            Koshey_story_day6 = 89, //89
            Koshey_story_day7 = 90, //90
            Koshey_story_day8 = 91, //91
            Koshey_story_day9 = 92,
            Koshey_story_day10 = 93,
            Koshey_story_day11 = 94,
            Koshey_story_day12 = 95,
            Koshey_story_day13 = 96,
            Koshey_story_day14 = 97,
            Koshey_story_day15 = 98,
            Koshey_story_day16 = 99,
            
            /// <summary>
            /// Vasilisa story days 1 to 18 take 101 to 118 in order.
            /// </summary>
            Vasilisa_story_day1 = 101,
            Vasilisa_story_day2 = 102,
            Vasilisa_story_day3 = 103,
            Vasilisa_story_day4 = 104,
            Vasilisa_story_day5 = 105,
            Vasilisa_story_day6 = 106,
            Vasilisa_story_day7 = 107,
            Vasilisa_story_day8 = 108,
            Vasilisa_story_day9 = 109,
            Vasilisa_story_day10 = 110,
            Vasilisa_story_day11 = 111,
            Vasilisa_story_day12 = 112,
            Vasilisa_story_day13 = 113,
            Vasilisa_story_day14 = 114,
            Vasilisa_story_day15 = 115,
            Vasilisa_story_day16 = 116,
            Vasilisa_story_day17 = 117,
            Vasilisa_story_day18 = 118,

        /// <summary>
        /// Both negative values sit below every story number, so they cannot collide with any day.
        /// </summary>
        Infinite = -1,
        StandardGuests = -2,
        /// <summary>
        /// Main_day1 takes 119, one past Vasilisa_story_day18, so by value it sorts after every
        /// story quest.
        /// </summary>
        Main_day1 = 119,

    }
}
