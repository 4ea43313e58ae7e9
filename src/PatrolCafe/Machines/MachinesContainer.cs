/*
 * Holds standalone machine models and machine controllers. Each frame it updates the models first
 * and then the controllers, for both Update and LateUpdate. Type lookups search the models before
 * the controllers' models.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Kitchen;
using UnityEngine;

namespace PatrolCafe.Machines
{
	public class MachinesContainer
	{
		private readonly List<IMachineModel> _machines;
		private readonly List<IMachineController> _machineControllers;

		public IEnumerable<IMachineModel> Machines
		{
			get
			{
				// Built fresh on each access. Union drops duplicates under default equality, so a
				// model listed directly and also through a controller appears once.
				return _machines.Union(_machineControllers
					.Select(i => i.MachineModel)
					.ToList());
			}
		}

		public MachinesContainer(
			List<IMachineModel> machines,
			List<IMachineController> machineControllers)
		{
			_machines = machines;
			_machineControllers = machineControllers;
		}

		public void Update()
		{
			foreach (var model in _machines)
			{
				model.Update();
			}

			foreach (var controller in _machineControllers)
			{
				controller.Update();
			}
		}

		public void LateUpdate()
		{
			foreach (var model in _machines)
			{
				model.LateUpdate();
			}

			foreach (var controller in _machineControllers)
			{
				controller.LateUpdate();
			}
		}

		public IMachineModel GetMachine(MachineTypes machineType)
		{
			if (machineType == MachineTypes.None)
			{
				// Asking for None logs an error and returns null; an unknown type also returns
				// null, but with no log.
				Debug.LogErrorFormat("Can't return machine of type {0}", MachineTypes.None);

				return null;
			}

			// The first match wins if several machines share a type.
			var machine = _machines.FirstOrDefault(m => m.MachineType == machineType);
			if (machine == null)
			{
				var machineController = _machineControllers.FirstOrDefault(m => m.MachineType == machineType);
				if (machineController != null)
				{
					machine = machineController.MachineModel;
				}
			}

			return machine;
		}
	}
}
