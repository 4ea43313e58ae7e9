/*
 * Bit flags with one bit per girl, so Masha | Varya equals 6.
 */
using System;
namespace PatrolCafe.Cafe.Girls
{
	[Flags]
	public enum Girls
	{
		None = 0,
		Aloynka = 1,
		Masha = 2,
		Varya = 4,
		Snejka = 8
	}
}
