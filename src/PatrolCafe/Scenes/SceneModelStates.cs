namespace PatrolCafe.Scenes 
{    public enum SceneModelStates : int    {        LoadingEmpty,        Empty,        LoadingTarget,        Idle
    }
}
