// Stand-in for the Unity UI Extensions package: src/ only imports the namespace (UIBind.cs), so it holds no
// public type; this marker keeps the namespace present in the assembly.
namespace UnityEngine.UI.Extensions
{
    internal static class NamespaceMarker { }
}
