/*
 * Tracks every kitchen girl model by machine type and moves girls between named kitchen places. A
 * move is instant when the duration is zero or less, and otherwise a DOTween tween drives the
 * model's position. SetPlaces and SetGirlsModels must be called before any move, as the kitchen
 * girls controller does in its constructor. Each machine has at most one tween stored, and a new
 * move stops the running one first. Dress and hair updates go to every model of the named girl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DRARITEC.MVC;
using PatrolCafe.Machines;
using PatrolCafe.Wardrobe;
using UnityEngine;

namespace PatrolCafe.Kitchen
{
	public class KitchenGirlsModel : BaseModelWithProperties, IKitchenGirlsModel, IWardrobeModel
	{
		public Dictionary<MachineTypes, IKitchenGirlModel> GirlsModels { get; private set; }

		private IEnumerable<KitchenGirlPlace> _places;

		/// <summary>
		/// The last tween started for each machine type, kept so it can be stopped before the next
		/// move.
		/// </summary>
		private readonly Dictionary<MachineTypes, Tweener> _tweeners;

		public KitchenGirlsModel()
		{
			_tweeners = new Dictionary<MachineTypes, Tweener>();
		}

		public void SetPlaces(IEnumerable<KitchenGirlPlace> places)
		{
			_places = places;
		}

		public void SetGirlsModels(Dictionary<MachineTypes, IKitchenGirlModel> models)
		{
			GirlsModels = models;
		}

		public void MoveGirl(MachineTypes machineType, KitchenPlaceTypes placeType, float duration)
		{
			// A machine without a girl model is ignored and nothing is thrown.
			if (!GirlsModels.ContainsKey(machineType))
				return;
			// Stops an unfinished move first, so two tweens never write that girl's position at
			// the same time.
			KillTweener(machineType);

			var targetPosition = GetTargetPosition(placeType);
			if (duration <= 0)
				GirlsModels[machineType].SetPosition(targetPosition);
			else
			{
				// The tween starts from the model's current position. For example, a duration of
				// 0.5 moves the girl from there to the target over half a second.
				var tweener = DOTween.To(() => GirlsModels[machineType].Position, p => GirlsModels[machineType].SetPosition(p), targetPosition, duration);
				AddTweener(machineType, tweener);
			}
		}

		public void UpdateDress(Cafe.Girls.Girls girl, ClothesTypes dress)
		{
			// Every machine whose model has this girl is updated.
			var models = GirlsModels.Values.Where(x => x.Girl == girl);
			foreach (var model in models)
				model.UpdateDress(dress);
		}

		public void UpdateHair(Cafe.Girls.Girls girl, ClothesTypes hair)
		{
			var models = GirlsModels.Values.Where(x => x.Girl == girl);
			foreach (var model in models)
				model.UpdateHair(hair);
		}

		private void AddTweener(MachineTypes machineType, Tweener tweener)
		{
			if (!_tweeners.ContainsKey(machineType))
			{
				_tweeners.Add(machineType, tweener);
				return;
			}

			var activeTweener = _tweeners[machineType];
			// Stops the tween being replaced if it is still running, then stores the new one.
			if (activeTweener != null && activeTweener.IsActive())
				activeTweener.Kill();

			_tweeners[machineType] = tweener;
		}

		private void KillTweener(MachineTypes machineType)
		{
			if (!_tweeners.ContainsKey(machineType))
				return;

			var activeTweener = _tweeners[machineType];
			if (activeTweener != null && activeTweener.IsActive())
				activeTweener.Kill();
		}

		private Vector3 GetTargetPosition(KitchenPlaceTypes kitchenPlaceType)
		{
			var girlPlaceType = GetGirlsPlaceByKitchenPlace(kitchenPlaceType);
			// Kitchen places that have no mapping throw here, before the place list is searched.
			if (girlPlaceType == KitchenGirlPlaceTypes.None)
				throw new ArgumentException(string.Format("There is no appropriate GirlPlaceType for KitchenPlaceType {0}", kitchenPlaceType));

			// Uses the first place of the matching type, and throws if the view defined none.
			var girlPlace = _places.FirstOrDefault(x => x.Place == girlPlaceType);
			if (girlPlace == null)
				throw new NullReferenceException(string.Format("There is no GirlPlace with current GirlPlaceType: {0}", girlPlaceType));

			return girlPlace.Position;
		}

		private static KitchenGirlPlaceTypes GetGirlsPlaceByKitchenPlace(KitchenPlaceTypes kitchenPlace)
		{
			// Maps each kitchen place to the spot where the girl stands. For example,
			// MachineOnTable maps to AtTable. Any other value maps to None.
			switch (kitchenPlace)
			{
				case KitchenPlaceTypes.MachineStart:
					return KitchenGirlPlaceTypes.Ready;
				case KitchenPlaceTypes.MachineOnTable:
					return KitchenGirlPlaceTypes.AtTable;
				case KitchenPlaceTypes.MachineCentre:
					return KitchenGirlPlaceTypes.Centered;
				case KitchenPlaceTypes.MachineHidden:
					return KitchenGirlPlaceTypes.Gone;
				
				default:
					return KitchenGirlPlaceTypes.None;
			}
		}
	}
}
