// Stand-in for the namespace UnityEngine.Assertions (no engine here): the game imports it and calls nothing of it; one
// type declares it.
namespace UnityEngine.Assertions
{
    public static class Assert { }
}
