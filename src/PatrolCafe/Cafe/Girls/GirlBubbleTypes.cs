/*
 * Two bubble kinds: LevelUpBubble is 0 and GiftBubble is 1.
 */
namespace PatrolCafe.Cafe.Girls
{
	public enum GirlBubbleTypes
	{
		LevelUpBubble,
		GiftBubble
	}
}
