/*
 * Groups stickers that share one sound, which defaults to Sound.None.
 */
using System.Collections.Generic;
using DRARITEC.Audio;

namespace PatrolCafe.Config.Stickes
{
	[System.Serializable]
	public class SoundStickers
	{
		public List<Sticker> Stickers = new List<Sticker>();
		public Sound Sound = Sound.None;
	}
}
