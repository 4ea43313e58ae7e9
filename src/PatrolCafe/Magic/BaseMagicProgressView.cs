/*
 * Base for a MonoBehaviour showing one girl's magic from MagicUiInfo.
 */
using PatrolCafe.Cafe.Girls;
using UnityEngine;

namespace PatrolCafe.Magic
{
	public abstract class BaseMagicProgressView : MonoBehaviour
	{
		public abstract void SetMagicInfo(MagicUiInfo magicUiInfo);
		public abstract Girls Girl { get; }
	}
}
