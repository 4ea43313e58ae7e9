/*
 * Scene model contract with a single parameterless Start call.
 */
namespace PatrolCafe
{
    public interface ISceneModel
    {
        void Start();
    }
}
