/*
 * Start-scene model: initializes localization, purchases and player prefs in that order, then
 * requests the Logo scene.
 */
using PatrolCafe.Purchasing;
using PatrolCafe.Scenes;
using UnityUi.Localization;

namespace PatrolCafe
{
	public class SceneModelStart : ISceneModel
	{
		private readonly IScenesModel _scenesModel;
		private readonly LocalizationInitializer _localizationInitializer;
		private readonly IPurchasesInitializer _purchasesInitializer;
		private readonly ZPlayerPrefsInitializer _zPlayerPrefsInitializer;


		public SceneModelStart(IScenesModel scenesModel, LocalizationInitializer localizationInitializer, IPurchasesInitializer purchasesInitializer, ZPlayerPrefsInitializer zPlayerPrefsInitializer)
		{
			_scenesModel = scenesModel;
			_localizationInitializer = localizationInitializer;
			_purchasesInitializer = purchasesInitializer;
			_zPlayerPrefsInitializer = zPlayerPrefsInitializer;
		}

		public void Start()
		{
			_localizationInitializer.Init();
			_purchasesInitializer.Init();
			_zPlayerPrefsInitializer.Init();
			
			// Setting the target is what makes ScenesController load the Empty scene and then
			// Logo; the setter ignores it if a load is already running.
			_scenesModel.SceneNameTarget = "Logo";
		}
	}
}
