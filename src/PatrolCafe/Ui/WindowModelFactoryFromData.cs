/*
 * Zenject factory type that creates an initable window model from its window data.
 */
using Zenject;

namespace PatrolCafe.Ui
{
    public class WindowModelFactoryFromData<TWindowData> : Factory<TWindowData, BaseInitableWindowModel<TWindowData>>
        where TWindowData : BaseWindowData
    {
    }
}
