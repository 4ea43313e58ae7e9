/*
 * View side of an environment, with the same read-only active flag and SetActive call as the
 * model.
 */
namespace PatrolCafe.Environment
{
    public interface IEnvironmentView
    {
        bool IsActive { get; }

        void SetActive(bool active);
    }
}
