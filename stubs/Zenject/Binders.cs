// Stand-in for Zenject's fluent binding syntax (no Zenject here): Bind/To/From.../As.../When.../NonLazy/WithId on one BindInfo.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenject
{
  public enum ScopeTypes { Unset, Transient, Singleton, Cached }

  /// <summary>One Bind statement: its contracts, id, how the value is made, scope and condition.</summary>
  public class BindInfo
  {
    public readonly List<Type> ContractTypes = new List<Type>();
    public object Identifier;
    public Type ConcreteType;                   // To<T>(); null: each contract is its own concrete type
    public bool HasInstance;
    public object Instance;                     // FromInstance
    public Func<InjectContext, object> Method;  // FromMethod
    public Type CustomFactoryType;              // FromFactory<F>() on a plain binding (F : IFactory<T>)
    public bool IsFactory;                      // a BindFactory binding: the contract is the Factory class
    public Type FactoryValueType;               // BindFactory: the concrete type the factory builds
    public Type FactoryCustomType;              // BindFactory(...).FromFactory<F>()
    public ScopeTypes Scope;
    public bool NonLazy;
    public BindingCondition Condition;
    public readonly List<object> Arguments = new List<object>();
    public bool CopyIntoSubContainers;

    internal DiContainer Container;
    internal bool HasCached;
    internal object Cached;
    internal object CustomFactory;
    internal bool NonLazyDone;

    internal bool IsByType => !HasInstance && Method == null && CustomFactoryType == null;

    public override string ToString()
    {
      var to = HasInstance ? "instance" : Method != null ? "method" : CustomFactoryType != null ? "factory " + CustomFactoryType.Name
        : (ConcreteType ?? ContractTypes.FirstOrDefault())?.Name;
      return $"Bind<{string.Join(",", ContractTypes.Select(t => t.Name))}>{(Identifier != null ? " id " + Identifier : "")} to {to} ({Scope})";
    }
  }

  public class ScopeConditionBinder
  {
    internal readonly BindInfo Info;
    internal ScopeConditionBinder(BindInfo info) { Info = info; }

    /// <summary>
    /// Only AsSingle and AsTransient are offered here, though ScopeTypes lists Cached; Zenject's
    /// binder also has AsCached.
    /// </summary>
    public ScopeConditionBinder AsSingle() { Info.Scope = ScopeTypes.Singleton; return this; }
    public ScopeConditionBinder AsTransient() { Info.Scope = ScopeTypes.Transient; return this; }
    /// <summary>
    /// Each scope or condition call returns this same binder, so they may follow one another in any
    /// order and a later scope overwrites an earlier one; in Zenject a scope call returns a
    /// narrower binder that offers no second scope.
    /// </summary>
    public ScopeConditionBinder NonLazy() { Info.NonLazy = true; return this; }
    public ScopeConditionBinder WhenInjectedInto<T>() => WhenInjectedInto(typeof(T));
    public ScopeConditionBinder WhenInjectedInto(params Type[] targets)
    {
      Info.Condition = c => c.ObjectType != null && targets.Any(t => t.IsAssignableFrom(c.ObjectType));
      return this;
    }
  }

  public class IdScopeConditionBinder : ScopeConditionBinder
  {
    internal IdScopeConditionBinder(BindInfo info) : base(info) { }
  }

  public class FromBinderNonGeneric : ScopeConditionBinder
  {
    internal FromBinderNonGeneric(BindInfo info) : base(info) { }

    public ScopeConditionBinder FromInstance(object instance)
    {
      Info.HasInstance = true; Info.Instance = instance;
      return this;
    }
  }

  public class FromBinderGeneric<TContract> : FromBinderNonGeneric
  {
    internal FromBinderGeneric(BindInfo info) : base(info) { }

    public ScopeConditionBinder FromInstance(TContract instance) => base.FromInstance(instance);
    public ScopeConditionBinder FromMethod(Func<InjectContext, TContract> method)
    {
      Info.Method = c => method(c);
      return this;
    }
    public ScopeConditionBinder FromFactory<TFactory>() where TFactory : IFactory<TContract>
    {
      Info.CustomFactoryType = typeof(TFactory);
      return this;
    }
  }

  public class ConcreteBinderNonGeneric : FromBinderNonGeneric
  {
    internal ConcreteBinderNonGeneric(BindInfo info) : base(info) { }

    /// <summary>
    /// Only the generic To is offered; Zenject's non-generic binder also takes To(params Type[]).
    /// </summary>
    public FromBinderGeneric<TConcrete> To<TConcrete>() => new FromBinderGeneric<TConcrete>(SetConcrete(typeof(TConcrete)));

    internal BindInfo SetConcrete(Type concrete)
    {
      foreach (var contract in Info.ContractTypes)
        if (!contract.IsAssignableFrom(concrete))
          throw new ZenjectException($"Invalid binding: '{concrete.Name}' does not derive from contract '{contract.Name}'.");
      Info.ConcreteType = concrete;
      return Info;
    }
  }

  public class ConcreteIdBinderNonGeneric : ConcreteBinderNonGeneric
  {
    internal ConcreteIdBinderNonGeneric(BindInfo info) : base(info) { }
    public ConcreteBinderNonGeneric WithId(object identifier) { Info.Identifier = identifier; return this; }
  }

  public class ConcreteBinderGeneric<TContract> : FromBinderGeneric<TContract>
  {
    internal ConcreteBinderGeneric(BindInfo info) : base(info) { }

    public FromBinderGeneric<TConcrete> To<TConcrete>() where TConcrete : TContract
      => new FromBinderGeneric<TConcrete>(new ConcreteBinderNonGeneric(Info).SetConcrete(typeof(TConcrete)));
  }

  public class ConcreteIdBinderGeneric<TContract> : ConcreteBinderGeneric<TContract>
  {
    internal ConcreteIdBinderGeneric(BindInfo info) : base(info) { }
    public ConcreteBinderGeneric<TContract> WithId(object identifier) { Info.Identifier = identifier; return this; }
  }

  /// <summary>BindFactory: the factory class is bound (cached); To/FromFactory choose what its Create builds.</summary>
  public class FactoryToChoiceIdBinder<TContract> : ScopeConditionBinder
  {
    internal FactoryToChoiceIdBinder(BindInfo info) : base(info) { }

    public FactoryToChoiceIdBinder<TContract> WithId(object identifier) { Info.Identifier = identifier; return this; }
    public ScopeConditionBinder To<TConcrete>() where TConcrete : TContract => To(typeof(TConcrete));
    public ScopeConditionBinder To(Type concreteType)
    {
      if (!typeof(TContract).IsAssignableFrom(concreteType))
        throw new ZenjectException($"Invalid factory binding: '{concreteType.Name}' does not derive from '{typeof(TContract).Name}'.");
      Info.FactoryValueType = concreteType;
      return this;
    }
    public ScopeConditionBinder FromFactory<TCustomFactory>() where TCustomFactory : IFactory
    {
      Info.FactoryCustomType = typeof(TCustomFactory);
      return this;
    }
  }
}
