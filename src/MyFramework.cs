// ArcherAttack imports namespace MyFramework but uses nothing from it; a C# namespace exists only
// through a type, so this empty class is all that namespace holds here.
namespace MyFramework
{
    internal static class MyFrameworkNamespace
    {
    }
}
