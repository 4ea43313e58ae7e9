namespace PatrolCafe.Scenes 
{    public enum SceneModelStates : int    {        None,        LoadingEmpty,        Empty,        LoadingTarget,        Idle
    }
}
