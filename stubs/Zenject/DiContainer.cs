// Stand-in for Zenject.DiContainer (no Zenject here): bindings with scopes, ids and conditions, lookups that fall back to the parent, lists, injection by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace Zenject
{
  public class DiContainer
  {
    private readonly DiContainer _parent;
    private readonly Dictionary<Type, List<BindInfo>> _bindings = new Dictionary<Type, List<BindInfo>>();
    private readonly List<BindInfo> _all = new List<BindInfo>();
    private readonly Dictionary<Type, object> _singletons = new Dictionary<Type, object>();

    [ThreadStatic] private static List<Type> _building;
    private static List<Type> Building => _building ?? (_building = new List<Type>());

    public DiContainer() : this(null) { }

    public DiContainer(DiContainer parent)
    {
      _parent = parent;
      if (parent != null)
        foreach (var b in parent.AllWithAncestors().Where(b => b.CopyIntoSubContainers).ToList())
          Register(CopyInfo(b));
    }

    public DiContainer CreateSubContainer() => new DiContainer(this);

    // ---------- binding ----------

    public ConcreteIdBinderGeneric<TContract> Bind<TContract>() => new ConcreteIdBinderGeneric<TContract>(NewInfo(typeof(TContract)));
    public ConcreteIdBinderNonGeneric Bind<T1, T2>() => Bind(typeof(T1), typeof(T2));
    public ConcreteIdBinderNonGeneric Bind<T1, T2, T3>() => Bind(typeof(T1), typeof(T2), typeof(T3));
    public ConcreteIdBinderNonGeneric Bind(params Type[] contractTypes) => new ConcreteIdBinderNonGeneric(NewInfo(contractTypes));

    public ConcreteIdBinderGeneric<TContract> Rebind<TContract>()
    {
      Unbind<TContract>();
      return Bind<TContract>();
    }

    public IdScopeConditionBinder BindInstance<TContract>(TContract instance)
    {
      var info = NewInfo(typeof(TContract));
      info.HasInstance = true; info.Instance = instance;
      return new IdScopeConditionBinder(info);
    }

    public FactoryToChoiceIdBinder<TContract> BindFactory<TContract, TFactory>() where TFactory : Factory<TContract>
      => NewFactory<TContract>(typeof(TFactory));
    public FactoryToChoiceIdBinder<TContract> BindFactory<TParam1, TContract, TFactory>() where TFactory : Factory<TParam1, TContract>
      => NewFactory<TContract>(typeof(TFactory));
    public FactoryToChoiceIdBinder<TContract> BindFactory<TParam1, TParam2, TContract, TFactory>() where TFactory : Factory<TParam1, TParam2, TContract>
      => NewFactory<TContract>(typeof(TFactory));
    public FactoryToChoiceIdBinder<TContract> BindFactory<TParam1, TParam2, TParam3, TParam4, TContract, TFactory>() where TFactory : Factory<TParam1, TParam2, TParam3, TParam4, TContract>
      => NewFactory<TContract>(typeof(TFactory));

    private FactoryToChoiceIdBinder<TContract> NewFactory<TContract>(Type factoryType)
    {
      var info = NewInfo(factoryType);
      info.IsFactory = true;
      info.Scope = ScopeTypes.Cached;
      info.FactoryValueType = typeof(TContract);
      return new FactoryToChoiceIdBinder<TContract>(info);
    }

    public void Unbind<TContract>() => Unbind(typeof(TContract));
    public void Unbind(Type contractType)
    {
      if (!_bindings.TryGetValue(contractType, out var list)) return;
      foreach (var b in list)
      {
        b.ContractTypes.Remove(contractType);
        if (b.ContractTypes.Count == 0) _all.Remove(b);
      }
      _bindings.Remove(contractType);
    }

    public bool HasBindingId(Type contractType, object identifier)
    {
      var ctx = new InjectContext(this, contractType, identifier);
      for (var c = this; c != null; c = c._parent)
        if (c.Matches(contractType, ctx).Count > 0) return true;
      return false;
    }

    private BindInfo NewInfo(params Type[] contracts)
    {
      if (contracts.Length == 0) throw new ZenjectException("Bind needs at least one contract type.");
      var info = new BindInfo();
      info.ContractTypes.AddRange(contracts.Distinct());
      Register(info);
      return info;
    }

    private void Register(BindInfo info)
    {
      info.Container = this;
      _all.Add(info);
      foreach (var contract in info.ContractTypes)
      {
        if (!_bindings.TryGetValue(contract, out var list)) _bindings[contract] = list = new List<BindInfo>();
        list.Add(info);
      }
    }

    private static BindInfo CopyInfo(BindInfo b)
    {
      var copy = new BindInfo
      {
        Identifier = b.Identifier, ConcreteType = b.ConcreteType, HasInstance = b.HasInstance, Instance = b.Instance, Method = b.Method,
        CustomFactoryType = b.CustomFactoryType, IsFactory = b.IsFactory, FactoryValueType = b.FactoryValueType,
        FactoryCustomType = b.FactoryCustomType, Scope = b.Scope, NonLazy = b.NonLazy, Condition = b.Condition, CopyIntoSubContainers = true
      };
      copy.ContractTypes.AddRange(b.ContractTypes);
      copy.Arguments.AddRange(b.Arguments);
      return copy;
    }

    private IEnumerable<BindInfo> AllWithAncestors() => _parent == null ? _all : _parent.AllWithAncestors().Concat(_all);

    // ---------- installing ----------

    public void Install<TInstaller>() where TInstaller : InstallerBase => Install<TInstaller>(new object[0]);
    public void Install<TInstaller>(object[] extraArgs) where TInstaller : InstallerBase
    {
      var installer = Instantiate<TInstaller>(extraArgs);
      if (installer.IsEnabled) installer.InstallBindings();
    }

    /// <summary>Resolves every NonLazy binding not resolved yet (the contexts call this once their installers ran).</summary>
    public void ResolveRoots()
    {
      foreach (var b in _all.ToList())
      {
        if (!b.NonLazy || b.NonLazyDone) continue;
        b.NonLazyDone = true;
        GetInstance(b, b.ContractTypes[0], new InjectContext(this, b.ContractTypes[0], b.Identifier));
      }
    }

    // ---------- resolving ----------

    public TContract Resolve<TContract>() => (TContract)Resolve(typeof(TContract));
    public object Resolve(Type contractType) => Resolve(new InjectContext(this, contractType));
    public TContract ResolveId<TContract>(object identifier) => (TContract)ResolveId(typeof(TContract), identifier);
    public object ResolveId(Type contractType, object identifier) => Resolve(new InjectContext(this, contractType, identifier));
    public List<TContract> ResolveAll<TContract>() => ResolveAll(typeof(TContract)).Cast<TContract>().ToList();
    public IList ResolveAll(Type contractType) => (IList)BuildCollection(typeof(List<>).MakeGenericType(contractType), contractType, new InjectContext(this, contractType));

    public object Resolve(InjectContext context)
    {
      if (context.Container == null) context.Container = this;
      if (TryResolveCore(context, out var value)) return value;
      if (context.Optional) return Default(context.MemberType);
      throw NotFound(context);
    }

    /// <summary>False when nothing is bound; throws when the closest container holding a match holds several.</summary>
    private bool TryResolveCore(InjectContext ctx, out object value, bool localOnly = false)
    {
      var type = ctx.MemberType;
      if (type == typeof(DiContainer) && ctx.Identifier == null) { value = this; return true; }
      for (var c = this; c != null; c = localOnly ? null : c._parent)
      {
        var matches = c.Matches(type, ctx);
        if (matches.Count == 1) { value = c.GetInstance(matches[0], type, ctx); return true; }
        if (matches.Count > 1)
          throw new ZenjectException($"Found multiple matches ({matches.Count}) when only one was expected for type '{Name(type)}'{IdText(ctx)}{WhileBuilding(ctx)}: "
                                     + string.Join("; ", matches) + ". Inject a List<" + Name(type) + "> or give an identifier.");
      }
      var element = ElementType(type);
      if (element != null) { value = BuildCollection(type, element, ctx, localOnly); return true; }
      value = null;
      return false;
    }

    private List<BindInfo> Matches(Type type, InjectContext ctx)
    {
      var result = new List<BindInfo>();
      if (_bindings.TryGetValue(type, out var list))
        foreach (var b in list)
          if (Equals(b.Identifier, ctx.Identifier) && (b.Condition == null || b.Condition(ctx)))
            result.Add(b);
      return result;
    }

    /// <summary>Instances bound in this container only (no parent), unnamed, unconditioned: what a context ticks or initializes.</summary>
    public List<object> ResolveAllLocal(Type contractType)
    {
      var ctx = new InjectContext(this, contractType);
      return Matches(contractType, ctx).Select(b => GetInstance(b, contractType, ctx)).ToList();
    }

    private object BuildCollection(Type collectionType, Type element, InjectContext ctx, bool localOnly = false)
    {
      var elementCtx = new InjectContext
      {
        Container = ctx.Container, ObjectType = ctx.ObjectType, ObjectInstance = ctx.ObjectInstance, MemberType = element,
        MemberName = ctx.MemberName, Identifier = ctx.Identifier, Optional = ctx.Optional
      };
      var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
      for (var c = this; c != null; c = localOnly ? null : c._parent)
        foreach (var b in c.Matches(element, elementCtx))
          list.Add(c.GetInstance(b, element, elementCtx));
      if (collectionType.IsArray)
      {
        var array = Array.CreateInstance(element, list.Count);
        list.CopyTo(array, 0);
        return array;
      }
      return list;
    }

    private static Type ElementType(Type type)
    {
      if (type.IsArray) return type.GetElementType();
      if (!type.IsGenericType) return null;
      var def = type.GetGenericTypeDefinition();
      return def == typeof(List<>) || def == typeof(IList<>) || def == typeof(IEnumerable<>) || def == typeof(ICollection<>)
             || def == typeof(IReadOnlyList<>) || def == typeof(IReadOnlyCollection<>)
        ? type.GetGenericArguments()[0] : null;
    }

    private object GetInstance(BindInfo b, Type contract, InjectContext ctx)
    {
      if (b.HasInstance) return b.Instance;
      var concrete = b.IsFactory ? contract : b.ConcreteType ?? contract;
      if (b.Scope == ScopeTypes.Singleton && b.IsByType)
      {
        if (_singletons.TryGetValue(concrete, out var single)) return single;
        return Create(b, concrete, ctx, o => _singletons[concrete] = o);
      }
      if (b.Scope == ScopeTypes.Singleton || b.Scope == ScopeTypes.Cached)
      {
        if (b.HasCached) return b.Cached;
        return Create(b, concrete, ctx, o => { b.Cached = o; b.HasCached = true; });
      }
      return Create(b, concrete, ctx, null);
    }

    private object Create(BindInfo b, Type concrete, InjectContext ctx, Action<object> onCreated)
    {
      object result;
      if (b.Method != null)
      {
        result = b.Method(new InjectContext
        {
          Container = this, ObjectType = ctx.ObjectType, ObjectInstance = ctx.ObjectInstance, MemberType = ctx.MemberType,
          MemberName = ctx.MemberName, Identifier = ctx.Identifier, Optional = ctx.Optional
        });
        onCreated?.Invoke(result);
        return result;
      }
      if (b.CustomFactoryType != null)
      {
        if (b.CustomFactory == null) b.CustomFactory = Instantiate(b.CustomFactoryType);
        var create = b.CustomFactory.GetType().GetInterfaces()
          .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IFactory<>))
          .Select(i => i.GetMethod("Create")).FirstOrDefault();
        if (create == null) throw new ZenjectException($"'{b.CustomFactoryType.Name}' does not implement IFactory<T>.");
        result = Invoke(() => create.Invoke(b.CustomFactory, null));
        onCreated?.Invoke(result);
        return result;
      }
      Action<object> after = onCreated;
      if (b.IsFactory)
        after = o => { ((FactoryBase)o).Setup(this, b.FactoryValueType, b.FactoryCustomType); onCreated?.Invoke(o); };
      return InstantiateExplicit(concrete, b.Arguments.Select(a => new TypeValuePair(a?.GetType() ?? typeof(object), a)).ToList(), after);
    }

    // ---------- instantiating and injecting ----------

    public T Instantiate<T>() => (T)Instantiate(typeof(T));
    public T Instantiate<T>(IEnumerable<object> extraArgs) => (T)Instantiate(typeof(T), extraArgs);
    public object Instantiate(Type concreteType) => Instantiate(concreteType, new object[0]);
    public object Instantiate(Type concreteType, IEnumerable<object> extraArgs) => InstantiateExplicit(concreteType, Pairs(extraArgs));

    public void Inject(object injectable) => Inject(injectable, new object[0]);
    public void Inject(object injectable, IEnumerable<object> extraArgs)
    {
      if (injectable == null) throw new ZenjectException("Inject was given null.");
      InjectMembers(injectable, injectable.GetType(), Pairs(extraArgs));
    }

    private static List<TypeValuePair> Pairs(IEnumerable<object> args)
      => (args ?? new object[0]).Select(a => new TypeValuePair(a?.GetType() ?? typeof(object), a)).ToList();

    /// <summary>Builds concreteType: constructor, then onConstructed (scopes cache it there), then [Inject] fields, properties and methods.</summary>
    public object InstantiateExplicit(Type concrete, List<TypeValuePair> args, Action<object> onConstructed = null)
    {
      if (concrete.IsAbstract || concrete.IsInterface || concrete.ContainsGenericParameters)
        throw new ZenjectException($"Cannot instantiate '{Name(concrete)}': it is abstract or an interface (bind it To a concrete type){WhileBuilding(null)}.");
      if (typeof(Component).IsAssignableFrom(concrete))
        throw new ZenjectException($"Cannot instantiate component '{Name(concrete)}' with new: add it to a GameObject and bind it FromInstance (or ZenjectBinding){WhileBuilding(null)}.");
      var building = Building;
      if (building.Contains(concrete))
        throw new ZenjectException("Circular dependency: " + string.Join(" -> ", building.Skip(building.IndexOf(concrete)).Append(concrete).Select(Name)) + ".");
      building.Add(concrete);
      try
      {
        object obj;
        if (typeof(ScriptableObject).IsAssignableFrom(concrete))
          obj = ScriptableObject.CreateInstance(concrete);
        else
        {
          var ctor = InjectTypeInfo.Get(concrete).Constructor;
          if (ctor == null)
          {
            if (!concrete.IsValueType) throw new ZenjectException($"'{Name(concrete)}' has no constructor.");
            obj = Activator.CreateInstance(concrete);
          }
          else
          {
            var values = ctor.GetParameters().Select(p => ResolveMember(concrete, null, p.ParameterType, p.Name,
              p.GetCustomAttribute<InjectAttributeBase>(), p.HasDefaultValue, p.HasDefaultValue ? p.DefaultValue : null, args)).ToArray();
            obj = Invoke(() => ctor.Invoke(values));
          }
        }
        onConstructed?.Invoke(obj);
        InjectMembers(obj, concrete, args);
        // Extra arguments that no constructor parameter or [Inject] member used are dropped here
        // without error, unlike Zenject, which throws when it is passed unnecessary parameters.
        return obj;
      }
      finally
      {
        building.RemoveAt(building.Count - 1);
      }
    }

    private void InjectMembers(object obj, Type type, List<TypeValuePair> args)
    {
      var info = InjectTypeInfo.Get(type);
      foreach (var (field, attribute) in info.Fields)
        field.SetValue(obj, ResolveMember(type, obj, field.FieldType, field.Name, attribute, false, null, args));
      foreach (var (property, attribute) in info.Properties)
        property.SetValue(obj, ResolveMember(type, obj, property.PropertyType, property.Name, attribute, false, null, args));
      foreach (var method in info.Methods)
      {
        var values = method.GetParameters().Select(p => ResolveMember(type, obj, p.ParameterType, p.Name,
          p.GetCustomAttribute<InjectAttributeBase>(), p.HasDefaultValue, p.HasDefaultValue ? p.DefaultValue : null, args)).ToArray();
        Invoke(() => method.Invoke(obj, values));
      }
    }

    private object ResolveMember(Type objectType, object instance, Type memberType, string memberName, InjectAttributeBase attribute,
      bool hasDefault, object defaultValue, List<TypeValuePair> args)
    {
      for (int i = 0; i < args.Count; i++)
        if (args[i].Fits(memberType))
        {
          var value = args[i].Value;
          args.RemoveAt(i);
          return value;
        }
      var ctx = new InjectContext
      {
        Container = this, ObjectType = objectType, ObjectInstance = instance, MemberType = memberType, MemberName = memberName,
        Identifier = attribute?.Id, Optional = attribute != null && attribute.Optional, SourceType = attribute?.Source ?? InjectSources.Any
      };
      // Parent and AnyParent both start at the parent here and then search every ancestor, unlike
      // Zenject, where Parent looks only in the direct parent container.
      var source = ctx.SourceType == InjectSources.Local || ctx.SourceType == InjectSources.Any ? this : _parent;
      if (source != null && source.TryResolveCore(ctx, out var resolved, ctx.SourceType == InjectSources.Local)) return resolved;
      if (hasDefault) return defaultValue;
      if (ctx.Optional) return Default(memberType);
      throw NotFound(ctx);
    }

    private static object Invoke(Func<object> call)
    {
      try { return call(); }
      catch (TargetInvocationException e) when (e.InnerException != null)
      {
        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        throw;
      }
    }

    private static object Default(Type type) => type.IsValueType ? Activator.CreateInstance(type) : null;

    private static ZenjectException NotFound(InjectContext ctx)
      => new ZenjectException($"Unable to resolve '{Name(ctx.MemberType)}'{IdText(ctx)}{WhileBuilding(ctx)}.");

    private static string IdText(InjectContext ctx) => ctx.Identifier != null ? $" with id '{ctx.Identifier}'" : "";

    private static string WhileBuilding(InjectContext ctx)
    {
      var chain = Building;
      var who = ctx?.ObjectType ?? chain.LastOrDefault();
      if (who == null) return "";
      var text = $" while building '{Name(who)}'" + (ctx?.MemberName != null ? $" (member '{ctx.MemberName}')" : "");
      return chain.Count > 1 ? text + " [chain: " + string.Join(" -> ", chain.Select(Name)) + "]" : text;
    }

    public static string Name(Type type)
    {
      if (type == null) return "null";
      var tick = type.Name.IndexOf('`');
      if (!type.IsGenericType || tick < 0) return type.Name;
      var baseName = type.Name.Substring(0, tick);
      return baseName + "<" + string.Join(",", type.GetGenericArguments().Select(Name)) + ">";
    }
  }

  /// <summary>What to inject in a type: the chosen constructor and the [Inject] members, base classes first.</summary>
  internal class InjectTypeInfo
  {
    private static readonly Dictionary<Type, InjectTypeInfo> Cache = new Dictionary<Type, InjectTypeInfo>();

    public ConstructorInfo Constructor;
    public readonly List<(FieldInfo, InjectAttributeBase)> Fields = new List<(FieldInfo, InjectAttributeBase)>();
    public readonly List<(PropertyInfo, InjectAttributeBase)> Properties = new List<(PropertyInfo, InjectAttributeBase)>();
    public readonly List<MethodInfo> Methods = new List<MethodInfo>();
    public bool HasMembers => Fields.Count + Properties.Count + Methods.Count > 0;

    public static InjectTypeInfo Get(Type type)
    {
      lock (Cache)
      {
        if (!Cache.TryGetValue(type, out var info)) Cache[type] = info = Build(type);
        return info;
      }
    }

    private static InjectTypeInfo Build(Type type)
    {
      const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
      var info = new InjectTypeInfo();
      var ctors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      var marked = ctors.Where(c => c.IsDefined(typeof(InjectAttributeBase), true)).ToArray();
      var pool = marked.Length > 0 ? marked : ctors.Any(c => c.IsPublic) ? ctors.Where(c => c.IsPublic).ToArray() : ctors;
      info.Constructor = pool.OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();

      var chain = new List<Type>();
      for (var t = type; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
      foreach (var t in chain)
      {
        foreach (var f in t.GetFields(flags))
          if (f.GetCustomAttribute<InjectAttributeBase>(true) is InjectAttributeBase a) info.Fields.Add((f, a));
        foreach (var p in t.GetProperties(flags))
        {
          var attribute = p.GetCustomAttribute<InjectAttributeBase>(true);
          if (attribute == null) continue;
          if (p.GetSetMethod(true) != null) info.Properties.Add((p, attribute));
          else
          {
            var backing = t.GetField($"<{p.Name}>k__BackingField", flags);
            if (backing == null) throw new ZenjectException($"[Inject] property '{t.Name}.{p.Name}' has no setter.");
            info.Fields.Add((backing, attribute));
          }
        }
        foreach (var m in t.GetMethods(flags))
          if (m.IsDefined(typeof(InjectAttributeBase), true) && !m.IsAbstract) info.Methods.Add(m);
      }
      return info;
    }
  }
}
