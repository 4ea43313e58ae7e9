/*
 * Writes water state into the renderer's material through shader property names set in the
 * inspector: the basic colour on Awake, then colour, fill level and band centre when asked.
 * Renderer.material gives this renderer its own material instance, so the shared asset is not
 * changed.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Machines.Drinks
{
	public class DrinksWaterView : BaseViewMonoBehaviour
	{
		[SerializeField] private Color _basicColor;
		[SerializeField] private string _fillColorMapPropertyName;
		[SerializeField] private string _fillLevelPropertyName;
		[SerializeField] private string _levelYPropertyName;
		[SerializeField] private string _waterColorPropertyName;
		[SerializeField] private Renderer _waterRenderer;

		private void Awake()
		{
			_waterRenderer.material.SetColor(_waterColorPropertyName, _basicColor);
		}

		public void SetWaterColor(Color color)
		{
			_waterRenderer.material.SetColor(_waterColorPropertyName, color);
		}

		public void SetWaterLevel(float waterLevel)
		{
			_waterRenderer.material.SetFloat(_fillLevelPropertyName, waterLevel);
		}

		public void SetLevelY(float normalizedPositionY)
		{
			_waterRenderer.material.SetFloat(_levelYPropertyName, normalizedPositionY);
		}
	}
}
