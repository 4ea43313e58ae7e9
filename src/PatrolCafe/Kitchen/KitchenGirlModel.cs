/*
 * Holds one kitchen girl's state: which girl she is, where she stands, and her current dress and
 * hair with matching skin info. The constructor resolves the girl from a machine type through the
 * girl provider. The setters only change state, and a controller copies that state into the view.
 * Dress and hair changes look up skin info in the clothes config only when the value actually
 * differs.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.Wardrobe;
using UnityEngine;

namespace PatrolCafe.Kitchen
{
	public class KitchenGirlModel : BaseModelWithProperties, IKitchenGirlModel
	{
		public Girls Girl { get; private set; }
		public Vector3 Position { get; private set; }
		public ClothesTypes Dress { get; private set; }
		public ClothesTypes Hair { get; private set; }
		public SkinInfo DressSkin { get; private set; }
		public SkinInfo HairSkin { get; private set; }

		private readonly ConfigClothes _configClothes;

		/// <summary>
		/// The girl is fixed here for the model's lifetime. Later dress and hair lookups use it as
		/// their key.
		/// </summary>
		public KitchenGirlModel(MachineTypes machineType, IGirlKitchenProvider config, ConfigClothes configClothes)
		{
			_configClothes = configClothes;
			Girl = config.GetGirlTypeByMachineType(machineType);
		}

		public void SetPosition(Vector3 position)
		{
			Position = position;
		}

		public void UpdateDress(ClothesTypes dress)
		{
			// Dress starts at its type's default value. Passing that value as the first call
			// changes nothing, and DressSkin keeps its initial value.
			if (Dress == dress)
				return;
			
			Dress = dress;
			DressSkin = _configClothes.GetDressSkinInfo(Girl, dress);
		}

		public void UpdateHair(ClothesTypes hair)
		{
			// Same early exit as for the dress: an unchanged hair value skips the config lookup
			// and keeps the current HairSkin.
			if (Hair == hair)
				return;
			
			Hair = hair;
			HairSkin = _configClothes.GetHairSkinInfo(Girl, hair);
		}
	}
}
