/*
 * Binds every storyline config assigned in the asset to the container, one instance binding for
 * each.
 */
using PatrolCafe.Config.Quests;
using UnityEngine;
using Zenject;

namespace PatrolCafe.Installers
{
	[CreateAssetMenu(fileName = "InstallerStorylines", menuName = "Installers/InstallerStorylines")]
	public class InstallerStorylines : ScriptableObjectInstaller<InstallerStorylines>
	{
		[SerializeField] private ConfigStoryline[] _storylines;

		public override void InstallBindings()
		{
			// The array is read as the inspector left it, and an empty array binds nothing.
			// Several bindings of one type reach consumers through a List<ConfigStoryline>
			// injection.
			foreach (var storyline in _storylines)
			{
				Container.BindInstance(storyline);
			}
		}
	}
}
