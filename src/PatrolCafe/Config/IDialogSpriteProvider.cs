/*
 * Maps a dialog sprite identifier to its Sprite.
 */
using UnityEngine;

namespace PatrolCafe.Config
{
    public interface IDialogSpriteProvider
    {
        Sprite GetSprite(DialogSprites dialogSprite);
    }
}
