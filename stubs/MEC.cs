// Stand-in for More Effective Coroutines (MEC): the scripts only import the namespace.
namespace MEC
{
    /// <summary>Placeholder: the scripts only import this namespace and use nothing from it.</summary>
    public static class MECPlaceholder { }
}
