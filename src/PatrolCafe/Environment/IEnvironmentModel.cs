/*
 * Model contract for an environment: its kind plus an active flag that is read-only here and
 * changes through SetActive.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Environment
{
    public interface IEnvironmentModel : IModel
    {
        bool IsActive { get; }

        void SetActive(bool active);

        Environments EnvironmentType { get; }
    }
}
