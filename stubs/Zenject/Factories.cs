// Stand-in for Zenject's factories (no Zenject here): IFactory<...> and Factory<...> with 0 to 4 parameters, made by BindFactory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenject
{
  public interface IFactory { }
  public interface IFactory<TValue> : IFactory { TValue Create(); }
  public interface IFactory<TParam1, TValue> : IFactory { TValue Create(TParam1 param); }
  public interface IFactory<TParam1, TParam2, TValue> : IFactory { TValue Create(TParam1 param1, TParam2 param2); }
  public interface IFactory<TParam1, TParam2, TParam3, TParam4, TValue> : IFactory { TValue Create(TParam1 param1, TParam2 param2, TParam3 param3, TParam4 param4); }

  /// <summary>
  /// Set up by its BindFactory binding: Create either instantiates the concrete type through the binding's
  /// container (the arguments go to the constructor/inject members whose type they fit) or calls the custom
  /// IFactory given by FromFactory (made once, with injection).
  /// </summary>
  public abstract class FactoryBase : IFactory
  {
    private DiContainer _container;
    private Type _valueType;
    private Type _customType;
    private object _custom;

    internal void Setup(DiContainer container, Type valueType, Type customType)
    {
      _container = container; _valueType = valueType; _customType = customType;
    }

    protected TCustom Custom<TCustom>() where TCustom : class
    {
      if (_customType == null) return null;
      if (_custom == null)
      {
        _custom = _container.Instantiate(_customType);
        if (!(_custom is TCustom))
          throw new ZenjectException($"Custom factory '{_customType.Name}' of '{GetType().Name}' does not implement '{DiContainer.Name(typeof(TCustom))}'.");
      }
      return (TCustom)_custom;
    }

    protected TValue CreateInternal<TValue>(params TypeValuePair[] args)
    {
      if (_container == null)
        throw new ZenjectException($"Factory '{GetType().Name}' was not created by a BindFactory binding.");
      return (TValue)_container.InstantiateExplicit(_valueType ?? typeof(TValue), args.ToList());
    }
  }

  public class Factory<TValue> : FactoryBase, IFactory<TValue>
  {
    public virtual TValue Create()
    {
      var custom = Custom<IFactory<TValue>>();
      return custom != null ? custom.Create() : CreateInternal<TValue>();
    }
  }

  public class Factory<TParam1, TValue> : FactoryBase, IFactory<TParam1, TValue>
  {
    public virtual TValue Create(TParam1 param)
    {
      var custom = Custom<IFactory<TParam1, TValue>>();
      return custom != null ? custom.Create(param) : CreateInternal<TValue>(TypeValuePair.Of(param));
    }
  }

  public class Factory<TParam1, TParam2, TValue> : FactoryBase, IFactory<TParam1, TParam2, TValue>
  {
    public virtual TValue Create(TParam1 param1, TParam2 param2)
    {
      var custom = Custom<IFactory<TParam1, TParam2, TValue>>();
      return custom != null ? custom.Create(param1, param2)
        : CreateInternal<TValue>(TypeValuePair.Of(param1), TypeValuePair.Of(param2));
    }
  }

  public class Factory<TParam1, TParam2, TParam3, TParam4, TValue> : FactoryBase, IFactory<TParam1, TParam2, TParam3, TParam4, TValue>
  {
    public virtual TValue Create(TParam1 param1, TParam2 param2, TParam3 param3, TParam4 param4)
    {
      var custom = Custom<IFactory<TParam1, TParam2, TParam3, TParam4, TValue>>();
      return custom != null ? custom.Create(param1, param2, param3, param4)
        : CreateInternal<TValue>(TypeValuePair.Of(param1), TypeValuePair.Of(param2), TypeValuePair.Of(param3), TypeValuePair.Of(param4));
    }
  }

  /// <summary>An extra argument: its declared type and value. It fills an injected parameter whose type the declared type or the value's runtime type fits.</summary>
  public struct TypeValuePair
  {
    public Type Type;
    public object Value;

    public TypeValuePair(Type type, object value) { Type = type; Value = value; }
    public static TypeValuePair Of<T>(T value) => new TypeValuePair(typeof(T), value);

    internal bool Fits(Type target) => target.IsAssignableFrom(Type) || (Value != null && target.IsInstanceOfType(Value));
  }
}
