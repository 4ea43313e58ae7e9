/*
 * Backs the new-girl window with a dressroom render of one girl. SetTextureSize makes her visible
 * and shows her at the given size, Texture exposes the render, and OnClosed hides the dressroom
 * again. The title is localized from the girl's first-show settings on every read.
 */
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.Wardrobe;
using UnityEngine;
using UnityUi.Localization;

namespace PatrolCafe.Ui
{
	public class NewGirlWindowModel : BaseInitableWindowModel<NewGirlWindowData>
	{
		private readonly IDressroomModel _dressroom;
		
		private readonly ConfigGirls _configGirls;
		private readonly Girls _girl;

		public NewGirlWindowModel(NewGirlWindowData windowData, IDressroomModel dressroom, ConfigGirls configGirls) : base(windowData)
		{
			_dressroom = dressroom;
			_configGirls = configGirls;

			_girl = windowData.Girl;
		}
		
		public override bool CanBeClosedWithBack => true;
		public override bool IsClosingWithBackBlocked => false;
		
		public string Title => Localization.Get(_configGirls.GetFirstShowSettings(_girl).LocKey);
		public Texture Texture => _dressroom.RenderTexture;

		public void SetTextureSize(Vector2 size)
		{
			_dressroom.SetVisible(_girl, true);
			_dressroom.Show(_girl, size);
		}

		protected override void OnClosed()
		{
			base.OnClosed();
			
			_dressroom.Hide();
		}
	}
}
