/*
 * Tracks the normalized water level from 0 to 1 and which zone band contains it. All bands share
 * the centre NormalizedLevelY, each with its configured length. The centre is re-rolled at random
 * after each dump, or fixed near the top for tutorial zones. The level rises from arm position
 * while pouring and tweens to zero on a dump. The end of a dump re-rolls the bands and sets
 * IsDumpTweenComplete for one late update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DRARITEC.Audio;
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Drinks
{
	public class DrinksWaterModel : OldBaseModel
	{
		private const Sound DrinksFillUpSound = Sound.DrinksFillUp;

		private readonly ConfigDrinks _configDrinks;
		private readonly float _offset;

		private Dictionary<DrinksWaterZone, Vector2> _waterShaderBorders;
		private Tweener _tweener;
		private bool _isTutorialZones;

		public DrinksWaterModel(ConfigDrinks configDrinks, IOldController controller) : base(controller)
		{
			_configDrinks = configDrinks;

			NormalizedLevelY = new ChangableProperty<float>();
			
			// Half the longest band plus a margin keeps every band inside 0 to 1: a longest length
			// of 0.3 and margin of 0.05 give 0.2, so the centre falls in [0.2, 0.8].
			_offset = _configDrinks.WaterZones.Select(wz => wz.Length).Max() / 2f + _configDrinks.WaterZoneMinOffset;
			ReplaceZones();
		}

		public DrinksWaterZone WaterZone { get; private set; }
		public float NormalizedWaterLevel { get; private set; }
		public Color WaterColor { get; private set; }

		public bool IsDumpTweenComplete { get; private set; }
		public ChangableProperty<float> NormalizedLevelY { get; private set; }

		public bool IsTutorialZones
		{
			get => _isTutorialZones;
			set
			{
				_isTutorialZones = value;
				if (_isTutorialZones)
				{
					ReplaceZones();
				}
			}
		}

		/// <summary>
		/// Every enum value gets zero-width borders at 0; zones missing from config keep them.
		/// </summary>
		public void Init()
		{
			_waterShaderBorders = new Dictionary<DrinksWaterZone, Vector2>();
			foreach (DrinksWaterZone zone in Enum.GetValues(typeof(DrinksWaterZone)))
			{
				_waterShaderBorders.Add(zone, Vector2.zero);
			}
		}

		public void SetWaterColor(Color color)
		{
			WaterColor = color;
			Update();
		}

		public void UpdateWaterZone(float progress)
		{
			if (progress > 0f && !DrinksFillUpSound.IsPlaying())
			{
				DrinksFillUpSound.Play();
				
			}
	
			// Rises by arm position * ArmToWaterCoeff * deltaTime: arm 0.5 with coefficient 0.4 at
			// 60 fps adds about 0.0033 a frame, clamped to 0–1.
			NormalizedWaterLevel += progress * _configDrinks.ArmToWaterCoeff * UnityEngine.Time.deltaTime;
			NormalizedWaterLevel = Mathf.Clamp(NormalizedWaterLevel, 0f, 1f);

			WaterZone = GetZoneForWaterLevel(NormalizedWaterLevel);
		}

		public void TutorialSetWaterLevel(float level)
		{
			NormalizedWaterLevel = level;
			WaterZone = GetZoneForWaterLevel(NormalizedWaterLevel);
		}

		public void Reset()
		{
			NormalizedWaterLevel = 0f;
			WaterZone = DrinksWaterZone.Red;

			LateUpdate();
		}

		public void DumpWater()
		{
			if (_tweener != null)
			{
				return;
			}

			// Duration scales with the level, so the water always drains at the same speed,
			// WaterDumpVelocity.
			float duration = NormalizedWaterLevel / _configDrinks.WaterDumpVelocity;
			_tweener = DOTween.To(() => NormalizedWaterLevel, x => NormalizedWaterLevel = x, 0f, duration)
							.OnComplete(KillTweener);
		}

		/// <summary>
		/// Starts at Red and takes the last band in enumeration order whose inclusive borders
		/// contain the level, so with overlapping bands the later match wins.
		/// </summary>
		public DrinksWaterZone GetZoneForWaterLevel(float waterLevel)
		{
			var zone = DrinksWaterZone.Red;
			foreach (var pair in _waterShaderBorders)
			{
				if (IsProgressInZone(waterLevel, pair.Value))
				{
					zone = pair.Key;
				}
			}

			return zone;
		}

		protected override void LateUpdating()
		{
			base.LateUpdating();

			IsDumpTweenComplete = false;
		}

		private void KillTweener()
		{
			if (_tweener == null)
			{
				return;
			}

			IsDumpTweenComplete = true;
			// A new band is rolled after every dump, so each pour aims at a fresh position.
			ReplaceZones();
			
			_tweener.Kill();
			_tweener = null;
			
			DrinksFillUpSound.Stop();
		}

		private void ReplaceZones()
		{
			// Tutorial zones put the centre at its highest allowed value; otherwise it is random
			// within the margin.
			NormalizedLevelY.Value = IsTutorialZones ? 1f - _offset : UnityEngine.Random.Range(_offset, 1f - _offset);

			foreach (var data in _configDrinks.WaterZones)
			{
				float length = data.Length / 2f;
				var borders = new Vector2(NormalizedLevelY.Value - length, NormalizedLevelY.Value + length);
				_waterShaderBorders[data.Zone] = borders;
			}
		}

		private static bool IsProgressInZone(float progress, Vector2 borders)
		{
			return progress <= borders.y && progress >= borders.x;
		}
	}
}
