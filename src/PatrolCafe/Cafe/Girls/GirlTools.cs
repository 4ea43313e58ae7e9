/*
 * Tool identifiers; Notepad, at zero, is also the default value.
 */
namespace PatrolCafe.Cafe.Girls
{
	public enum GirlTools
	{
		Notepad,
		Crayon,
		Brush,
		Tray
	}
}
