/*
 * Single Init call for setting up purchasing.
 */
namespace PatrolCafe.Purchasing
{
    public interface IPurchasesInitializer
    {
        void Init();
    }
}
