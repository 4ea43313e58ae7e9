// Stand-in for Zenject's contexts (no Zenject here): ProjectContext (one per run, DontDestroyOnLoad), SceneContext (child container, Run), ZenjectBinding, and the kernel that ticks and disposes what is bound.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenject
{
  public abstract class Context : MonoBehaviour
  {
    [SerializeField] private List<MonoInstaller> _monoInstallers = new List<MonoInstaller>();
    [SerializeField] private List<ScriptableObjectInstaller> _scriptableObjectInstallers = new List<ScriptableObjectInstaller>();

    private readonly List<ITickable> _tickables = new List<ITickable>();
    private readonly List<ILateTickable> _lateTickables = new List<ILateTickable>();
    private readonly List<IDisposable> _disposables = new List<IDisposable>();
    private bool _disposed;

    public DiContainer Container { get; protected set; }
    public List<MonoInstaller> Installers { get => _monoInstallers; set => _monoInstallers = value ?? new List<MonoInstaller>(); }
    public List<ScriptableObjectInstaller> ScriptableObjectInstallers { get => _scriptableObjectInstallers; set => _scriptableObjectInstallers = value ?? new List<ScriptableObjectInstaller>(); }

    /// <summary>Zenject's order: ScriptableObject installers, then MonoInstallers.</summary>
    protected void InstallInstallers()
    {
      foreach (var installer in _scriptableObjectInstallers.ToList()) InstallOne(installer, true);
      foreach (var installer in _monoInstallers.ToList()) InstallOne(installer, true);
    }

    protected void InstallOne(object installer, bool inject)
    {
      if (!(installer is IInstaller i))
        throw new ZenjectException($"'{installer?.GetType().Name ?? "null"}' is not an installer.");
      if (inject) Container.Inject(installer);
      if (i.IsEnabled) i.InstallBindings();
    }

    /// <summary>After installing, in Zenject's order: the kernel takes the ITickable/ILateTickable/IDisposable bound here
    /// (its binding comes before the installers'), then NonLazy bindings resolve.</summary>
    protected void ResolveAndStart(Action beforeKernel = null)
    {
      Collect(_tickables); Collect(_lateTickables); Collect(_disposables);
      Container.ResolveRoots();
      beforeKernel?.Invoke();
    }

    private void Collect<T>(List<T> into)
    {
      foreach (T item in Container.ResolveAllLocal(typeof(T)))
        if (!into.Contains(item)) into.Add(item);
    }

    protected void Tick() { foreach (var t in _tickables.ToList()) t.Tick(); }
    protected void LateTick() { foreach (var t in _lateTickables.ToList()) t.LateTick(); }

    protected void DisposeAll()
    {
      if (_disposed) return;
      _disposed = true;
      foreach (var d in _disposables) d.Dispose();
    }
  }

  /// <summary>
  /// The project container, made on first use of Instance: a DontDestroyOnLoad GameObject. If Resources holds a
  /// "ProjectContext" prefab carrying a ProjectContext, that prefab is instantiated and its installers run; then
  /// PostInstall is raised, before anything resolves. Its Update/LateUpdate tick the ITickable/ILateTickable bound in
  /// the project container.
  /// </summary>
  public class ProjectContext : Context
  {
    public const string ProjectContextResourcePath = "ProjectContext";
    public static event Action PostInstall;

    private static ProjectContext _instance;

    public static ProjectContext Instance
    {
      get
      {
        if (_instance == null) Create();
        return _instance;
      }
    }

    private static void Create()
    {
      var prefab = Resources.Load<GameObject>(ProjectContextResourcePath);
      ProjectContext context = null;
      if (prefab != null)
      {
        var go = (GameObject)Instantiate(prefab);
        go.name = "ProjectContext";
        context = go.GetComponent<ProjectContext>();
        if (context == null) Destroy(go);
      }
      if (context == null) context = new GameObject("ProjectContext").AddComponent<ProjectContext>();
      DontDestroyOnLoad(context.gameObject);
      _instance = context;
      context.Container = new DiContainer();
      context.Container.Bind(typeof(Context), typeof(ProjectContext)).FromInstance(context);
      context.InstallInstallers();
      PostInstall?.Invoke();
      context.ResolveAndStart();
    }

    /// <summary>Forgets (and destroys) the current instance, so the next use of Instance builds a new one (tests).</summary>
    public static void Reset()
    {
      if (_instance != null)
      {
        _instance.DisposeAll();
        Destroy(_instance.gameObject);
      }
      _instance = null;
    }

    private void Update() => Tick();
    private void LateUpdate() => LateTick();

    private void OnDestroy()
    {
      DisposeAll();
      if (ReferenceEquals(_instance, this)) _instance = null;
    }
  }

  /// <summary>
  /// A scene's container, child of the project container. The host adds it to a GameObject of the scene, fills
  /// Installers / ScriptableObjectInstallers and calls Run(): it binds
  /// the scene's ZenjectBinding components, runs the installers, resolves NonLazy bindings, injects the scene's
  /// MonoBehaviours that have [Inject] members. Then every frame its Update ticks
  /// the ITickables bound in the scene container (LateUpdate: ILateTickable); OnDestroy disposes the bound IDisposables.
  /// </summary>
  public class SceneContext : Context
  {
    public bool HasResolved { get; private set; }

    public void Run()
    {
      Container = ProjectContext.Instance.Container.CreateSubContainer();
      Container.Bind(typeof(Context), typeof(SceneContext)).FromInstance(this);
      InstallZenjectBindings();
      InstallInstallers();
      ResolveAndStart(InjectSceneObjects);
      HasResolved = true;
    }

    private bool InThisScene(Component c) => c.gameObject.scene.Equals(gameObject.scene);

    private void InstallZenjectBindings()
    {
      foreach (var binding in FindObjectsOfType<ZenjectBinding>(true))
      {
        if (!InThisScene(binding)) continue;
        if (binding.Context != null && !ReferenceEquals(binding.Context, this)) continue;
        binding.Install(Container);
      }
    }

    private void InjectSceneObjects()
    {
      foreach (var behaviour in FindObjectsOfType<MonoBehaviour>(true))
      {
        if (behaviour is Context || behaviour is MonoInstallerBase || !InThisScene(behaviour)) continue;
        if (InjectTypeInfo.Get(behaviour.GetType()).HasMembers) Container.Inject(behaviour);
      }
    }

    private void Update() { if (HasResolved) Tick(); }
    private void LateUpdate() { if (HasResolved) LateTick(); }
    private void OnDestroy() { if (HasResolved) DisposeAll(); }
  }

  /// <summary>Binds components of a scene object into the scene container (FromInstance) when the SceneContext runs.</summary>
  public class ZenjectBinding : MonoBehaviour
  {
    public enum BindTypes { Self, AllInterfaces, AllInterfacesAndSelf, BaseType }

    [SerializeField] private Component[] _components = new Component[0];
    [SerializeField] private string _identifier = string.Empty;
    [SerializeField] private Context _context;
    [SerializeField] private BindTypes _bindType = BindTypes.Self;
    [SerializeField] private bool _ifNotBound;

    public Component[] Components { get => _components; set => _components = value ?? new Component[0]; }
    public Context Context { get => _context; set => _context = value; }
    public BindTypes BindType { get => _bindType; set => _bindType = value; }

    internal void Install(DiContainer container)
    {
      object id = string.IsNullOrWhiteSpace(_identifier) ? null : _identifier;
      foreach (var component in _components)
      {
        if (component == null) continue;
        var type = component.GetType();
        var contracts = _bindType switch
        {
          BindTypes.Self => new[] { type },
          BindTypes.AllInterfaces => type.GetInterfaces(),
          BindTypes.AllInterfacesAndSelf => type.GetInterfaces().Append(type).ToArray(),
          _ => new[] { type.BaseType }
        };
        if (_ifNotBound) contracts = contracts.Where(t => !container.HasBindingId(t, id)).ToArray();
        if (contracts.Length > 0) container.Bind(contracts).WithId(id).FromInstance(component);
      }
    }
  }
}
