/*
 * Concrete cafe view; it adds only an empty constructor to BaseCafeView.
 */
namespace PatrolCafe.Cafe
{
    public class CafeView : BaseCafeView
    {
        public CafeView()
        {
        }
    }
}
