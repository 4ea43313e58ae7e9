/*
 * Serializable per-girl data: the girl, her magic ingredient, name and description keys, view
 * prefab and first-show settings.
 */
using System;
using DRARITEC.Generic.Extensions;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
	[Serializable]
	public class GirlSettings
	{
		public Girls Girl;
		
		public IngredientId MagicIngredientId;

		public string NameLocKey;
		public string DescriptionLocKey;

		public GirlView PrefabView;
		
		public GirlFirstShowSettings FirstShowSettings;

		public GirlSettings(Girls girl)
		{
			Girl = girl;
		}
	}
}
