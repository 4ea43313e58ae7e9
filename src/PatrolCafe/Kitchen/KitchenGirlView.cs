/*
 * Presents one kitchen girl in the scene. It moves its own transform and passes dress and hair
 * changes to the SkinView component on the same object.
 */
using DRARITEC.MVC;
using PatrolCafe.Wardrobe;
using UnityEngine;

namespace PatrolCafe.Kitchen
{
	public class KitchenGirlView : BaseViewMonoBehaviour, IKitchenGirlView
	{
		public Vector3 Position
		{
			get => transform.position;
			private set => transform.position = value;
		}

		public void SetPosition(Vector3 position)
		{
			Position = position;
		}

		public void SetDress(ClothesTypes dress, SkinInfo skinInfo)
		{
			SkinView.SetDress(dress, skinInfo);
		}

		public void SetHair(ClothesTypes hair, SkinInfo skinInfo)
		{
			SkinView.SetHair(hair, skinInfo);
		}

		private ISkinView _skinView;

		/// <summary>
		/// Looks up the SkinView component on first use and keeps it, so each later call reuses the
		/// stored reference.
		/// </summary>
		private ISkinView SkinView => _skinView ?? (_skinView = GetComponent<SkinView>());
	}
}
