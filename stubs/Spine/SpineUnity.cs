// Stand-in for the namespace Spine.Unity of spine-unity: Tower.cs imports it, so it must exist.
namespace Spine.Unity
{
    // Marker only: a namespace exists in C# only through a type declared in it.
    public static class SpineUnityNamespace
    {
    }
}
