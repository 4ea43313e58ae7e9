/*
 * Empty base for the data objects that window models are built from; it constrains
 * BaseInitableWindowModel's type parameter.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Ui
{
    public abstract class BaseWindowData
    {
    }
}
