/*
 * A Unity ScriptableObject installer that holds config assets and prefab providers assigned in the
 * inspector and registers each one in the container as an instance. Two blocks run in
 * InstallBindings. The first binds providers and a few configs under an interface. The second
 * binds configs under their concrete field type. Some objects are registered in both blocks, so
 * consumers get the same asset whether they ask for the interface or the class. Nothing here is
 * created; the container only hands out these serialized references.
 */
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Config;
using PatrolCafe.Config.Stickes;
using PatrolCafe.Machines.Dispenser;
using PatrolCafe.Machines.Freezer;
using PatrolCafe.Machines.Mixer;
using UnityEngine;
using Zenject;

namespace PatrolCafe.Installers
{
  /// <summary>
  /// CreateAssetMenu adds this installer to the editor's Create menu, so it exists as an asset
  /// whose serialized fields hold the references below.
  /// </summary>
  [CreateAssetMenu]
  public class InstallerConfigs : ScriptableObjectInstaller<InstallerConfigs>
  {
    /// <summary>
    /// The config fields are set in the inspector. Each is bound in InstallBindings, except
    /// _configDialogSprites, which is bound only through IDialogSpriteProvider.
    /// </summary>
    [SerializeField] private ConfigGuests _configGuests;
    [SerializeField] private ConfigGirls _configGirls;
    [SerializeField] private ConfigGirlsKitchen _configGirlsKitchen;
    [SerializeField] private ConfigRecipes _configRecipes;
    [SerializeField] private ConfigIngredients _configIngredients;
    [SerializeField] private ConfigMixer _configMixer;
    [SerializeField] private ConfigBake _configBake;
    [SerializeField] private ConfigDrinks _configDrinks;
    [SerializeField] private ConfigFruitCutter _configFruitCutter;
    [SerializeField] private ConfigFreezer _configFreezer;
    [SerializeField] private ConfigMagicMachine _configMagicMachine;
    [SerializeField] private ConfigCamera _configCamera;
    [SerializeField] private ConfigAwards _configAwards;
    [SerializeField] private ConfigCutlery _configCutlery;
    [SerializeField] private ConfigCharacters _configCharacters;
    [SerializeField] private ConfigGirlsLevels _configGirlsLevels;
    [SerializeField] private ConfigKitchen _configKitchen;
    [SerializeField] private ConfigMagic _configMagic;
    [SerializeField] private ConfigDispenser _configDispenser;
    [SerializeField] private ConfigTables _configTables;
    [SerializeField] private ConfigDialogSprites _configDialogSprites;
    [SerializeField] private ConfigMagicItems _configMagicItems;
    [SerializeField] private ConfigRooms _configRooms;
    [SerializeField] private ConfigClothes _configClothes;
    [SerializeField] private ConfigPurchase _configPurchase;
    [SerializeField] private ConfigLackIngredientsTutorial _configLackIngredientsTutorial;
    [SerializeField] private ConfigStickers _configStickers;
    [SerializeField] private ConfigNotifications _configNotifications;
    [SerializeField] private ConfigMisc _configMisc;
    [SerializeField] private ConfigUserRating _configUserRating;
    
    /// <summary>
    /// Space only adds a visual gap in the inspector between configs and prefab providers.
    /// </summary>
    [Space]
    [SerializeField] private GuestViewPrefabProvider _guestViewPrefabProvider;
    [SerializeField] private GuestCharacterViewPrefabProvider _guestCharacterViewPrefabProvider;
    [SerializeField] private MixerIngredientPrefabProvider _mixerIngredientPrefabProvider;
    [SerializeField] private DispenserIngredientPrefabProvider _dispenserIngredientPrefabProvider;
    [SerializeField] private FreezerIngredientPrefabProvider _freezerIngredientPrefabProvider;

    public override void InstallBindings()
    {
      // FromInstance binds the interface to this exact serialized object, so every injection of
      // IGuestViewPrefabProvider receives the same asset.
      Container.Bind<IGuestViewPrefabProvider>().FromInstance(_guestViewPrefabProvider);
      // _configGirls is also bound under its own type further down, so IConfigGirls and
      // ConfigGirls resolve to one object.
      Container.Bind<IConfigGirls>().FromInstance(_configGirls);
      // Likewise _configGirlsKitchen serves both IGirlKitchenProvider here and its concrete type
      // below.
      Container.Bind<IGirlKitchenProvider>().FromInstance(_configGirlsKitchen);
      Container.Bind<IMixerIngredientPrefabProvider>().FromInstance(_mixerIngredientPrefabProvider);
      Container.Bind<IGuestCharacterViewPrefabProvider>().FromInstance(_guestCharacterViewPrefabProvider);
      Container.Bind<IDispenserIngredientPrefabProvider>().FromInstance(_dispenserIngredientPrefabProvider);
      // The freezer provider is bound under its concrete type, not an interface, so consumers must
      // request FreezerIngredientPrefabProvider itself.
      Container.BindInstance(_freezerIngredientPrefabProvider);
      // The dialog sprites config appears only here, so only IDialogSpriteProvider can be injected
      // for it.
      Container.Bind<IDialogSpriteProvider>().FromInstance(_configDialogSprites);
      
      // BindInstance uses the field's declared type as the contract, so each line below makes that
      // config class injectable by its own type.
      Container.BindInstance(_configGuests);
      Container.BindInstance(_configGirls);
      Container.BindInstance(_configGirlsKitchen);
      Container.BindInstance(_configIngredients);
      Container.BindInstance(_configRecipes);
      Container.BindInstance(_configMixer);
      Container.BindInstance(_configBake);
      Container.BindInstance(_configDrinks);
      Container.BindInstance(_configFreezer);
      Container.BindInstance(_configCamera);
      Container.BindInstance(_configAwards);
      Container.BindInstance(_configCutlery);
      Container.BindInstance(_configCharacters);
      Container.BindInstance(_configKitchen);
      Container.BindInstance(_configFruitCutter);
      Container.BindInstance(_configMagicMachine);
      Container.BindInstance(_configGirlsLevels);
      Container.BindInstance(_configMagic);
      Container.BindInstance(_configDispenser);
      Container.BindInstance(_configTables);
      Container.BindInstance(_configMagicItems);
      Container.BindInstance(_configRooms);
      Container.BindInstance(_configClothes);
      Container.BindInstance(_configPurchase);
      Container.BindInstance(_configLackIngredientsTutorial);
      Container.BindInstance(_configStickers);
      Container.BindInstance(_configNotifications);
      Container.BindInstance(_configMisc);
      Container.BindInstance(_configUserRating);
    }
  }
}
