/*
 * Displays the girl window's title text, and forwards textures and their target size to the
 * serialized texture presenter.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
	public class NewGirlWindowView : BaseWindowView, ITexturePresenter
	{
		[SerializeField]
		private BaseTexturePresenter _texturePresenter;
		
		[SerializeField]
		private Text _textTitle;

		public Vector2 TextureSize => _texturePresenter.TextureSize;
		
		public void SetTitle(string title)
		{
			_textTitle.text = title;
		}

		public void ShowTexture(Texture texture)
		{
			_texturePresenter.ShowTexture(texture);
		}
	}
}
