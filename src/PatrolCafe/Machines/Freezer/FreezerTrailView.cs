/*
 * Applies a horizontal texture offset to the trail mesh's material so the trail appears to scroll.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Machines.Freezer
{
	public class FreezerTrailView : BaseViewMonoBehaviour
	{
		[SerializeField]
		private MeshRenderer _trail;

		public MeshRenderer Trail
		{
			get
			{
				return _trail;
			}
		}

		public void SetOffset( float xOffset )
		{
			// Renderer.material returns this renderer's own material instance, so only this
			// trail's texture offset changes.
			_trail.material.mainTextureOffset = new Vector2( xOffset, 0 );
		}
	}
}
