// Stands for the maker's native log file interface ILogFileShared (C++ log library, not in the tree), as the
// C++/CLI compiler carries a native type into each assembly that names it: opaque, its members are native.
using System.Runtime.CompilerServices;

/// <summary>
/// The native log file shared between components; managed code sees it only as a pointer target.
/// </summary>
[NativeCppClass]
public struct ILogFileShared
{
}
