/*
 * At construction, passes the view's texture size to the model, which starts the dressroom render,
 * and sets the title. Each update re-sends the render texture to the view.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Ui
{
	public class NewGirlWindowController : BaseWindowController<NewGirlWindowModel, NewGirlWindowView>
	{
		public NewGirlWindowController(NewGirlWindowModel model, NewGirlWindowView view) : base(model, view)
		{
			Model.SetTextureSize(View.TextureSize);
			View.SetTitle(Model.Title);
		}

		protected override void Updating()
		{
			base.Updating();

			View.ShowTexture(Model.Texture);
		}
	}
}
