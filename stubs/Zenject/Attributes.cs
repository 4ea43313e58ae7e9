// Stand-in for Zenject's attributes, small interfaces and errors (no Zenject here): [Inject], InjectContext, ITickable...
using System;

namespace Zenject
{
  public enum InjectSources { Any, Local, Parent, AnyParent }

  [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field)]
  public abstract class InjectAttributeBase : Attribute
  {
    public object Id { get; set; }
    public bool Optional { get; set; }
    public InjectSources Source { get; set; }
  }

  public class InjectAttribute : InjectAttributeBase { }

  public class ZenjectException : Exception
  {
    public ZenjectException(string message) : base(message) { }
  }

  /// <summary>What is being resolved (MemberType, Identifier) and for whom (ObjectType), in which container.</summary>
  public class InjectContext
  {
    /// <summary>
    /// These are plain settable properties only; Zenject's InjectContext also links to a parent
    /// context and its chain, which this stub does not keep.
    /// </summary>
    public DiContainer Container { get; set; }
    public Type ObjectType { get; set; }
    public object ObjectInstance { get; set; }
    public Type MemberType { get; set; }
    public string MemberName { get; set; }
    public object Identifier { get; set; }
    public bool Optional { get; set; }
    public InjectSources SourceType { get; set; }

    public InjectContext() { }
    public InjectContext(DiContainer container, Type memberType, object identifier = null, bool optional = false)
    {
      Container = container; MemberType = memberType; Identifier = identifier; Optional = optional;
    }
  }

  public delegate bool BindingCondition(InjectContext context);

  public interface ITickable { void Tick(); }
  public interface ILateTickable { void LateTick(); }
}
