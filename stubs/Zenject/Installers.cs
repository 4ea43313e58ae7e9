// Stand-in for Zenject's installers (no Zenject here): Installer<T>, MonoInstaller<T> (MonoBehaviour), ScriptableObjectInstaller<T> (asset, InstallFromResource).
using UnityEngine;

namespace Zenject
{
  public interface IInstaller
  {
    void InstallBindings();
    bool IsEnabled { get; }
  }

  public abstract class InstallerBase : IInstaller
  {
    [Inject] private DiContainer _container = null;

    protected DiContainer Container => _container;
    public virtual bool IsEnabled => true;
    public abstract void InstallBindings();
  }

  public abstract class Installer : InstallerBase { }

  public abstract class Installer<TDerived> : Installer where TDerived : Installer<TDerived>
  {
    /// <summary>Makes the installer through the container (so it is injected) and runs its bindings.</summary>
    public static void Install(DiContainer container) => container.Install<TDerived>();
  }

  public abstract class MonoInstallerBase : MonoBehaviour, IInstaller
  {
    [Inject] protected DiContainer Container { get; set; }

    public virtual bool IsEnabled => enabled;
    /// <summary>
    /// An installer that does not override this binds nothing here, whereas Zenject's base throws
    /// NotImplementedException.
    /// </summary>
    public virtual void InstallBindings() { }
  }

  public class MonoInstaller : MonoInstallerBase { }

  /// <summary>
  /// Empty here; Zenject's MonoInstaller&lt;TDerived&gt; also has static InstallFromResource
  /// methods.
  /// </summary>
  public class MonoInstaller<TDerived> : MonoInstaller where TDerived : MonoInstaller<TDerived> { }

  public abstract class ScriptableObjectInstallerBase : ScriptableObject, IInstaller
  {
    [Inject] private DiContainer _container = null;

    protected DiContainer Container => _container;
    public virtual bool IsEnabled => true;
    public virtual void InstallBindings() { }
  }

  public class ScriptableObjectInstaller : ScriptableObjectInstallerBase { }

  public class ScriptableObjectInstaller<TDerived> : ScriptableObjectInstaller where TDerived : ScriptableObjectInstaller<TDerived>
  {

    public static TDerived InstallFromResource(string resourcePath, DiContainer container)
    {
      var installer = Resources.Load<TDerived>(resourcePath);
      if (installer == null)
        throw new ZenjectException($"Could not find installer asset '{typeof(TDerived).Name}' at Resources path '{resourcePath}'.");
      container.Inject(installer);
      installer.InstallBindings();
      return installer;
    }
  }
}
