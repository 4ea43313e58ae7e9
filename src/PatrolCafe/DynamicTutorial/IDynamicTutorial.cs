/*
 * Model for one dynamic tutorial, exposing its kind, completion and an active flag callers may
 * set.
 */
using DRARITEC.MVC;

namespace PatrolCafe.DynamicTutorial
{
    public interface IDynamicTutorial : IModel
    {
        DynamicTutorials DynamicTutorial { get; }
        bool IsCompleted { get; }
        bool IsActive { get; set; }
    }
}
