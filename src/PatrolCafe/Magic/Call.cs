/*
 * Masha's magic: it plays the guest magic sound on cast and spawns a guest character whenever its
 * state becomes Active.
 */
using DRARITEC.Audio;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Config;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Time;
using PatrolCafe.Wardrobe;

namespace PatrolCafe.Magic
{
	public class Call : BaseMagic
	{
		private readonly IGuestsModel _guestsModel;

		public Call(ConfigMagic config, ITimeProvider timeProvider, MagicProgress progress, IGirlsProgress girlsProgress, IGuestsModel guestsModel, WardrobeBonusContainer bonusContainer)
			: base(config, timeProvider, progress, girlsProgress, bonusContainer)
		{
			_guestsModel = guestsModel;
			MagicSound = Sound.MagicGuest;
		}

		public sealed override Girls Girl
		{
			get { return Girls.Masha; }
		}
		/// <summary>
		/// Spawning also happens when InitState restores an Active state, not only on Cast.
		/// </summary>
		protected override void ApplyEffect(bool isOn)
		{
			base.ApplyEffect(isOn);

			if(isOn)
				_guestsModel.SpawnCharacter();
		}
	}
}
