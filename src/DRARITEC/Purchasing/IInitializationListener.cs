/*
 * Outcome callbacks for initialization, with one method for success and one for failure.
 */
namespace DRARITEC.Purchasing
{
    public interface IInitializationListener
    {
        void InitSucceeded();
        void InitFailed();
    }
}
