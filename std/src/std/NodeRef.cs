/*
 * Native C++ value type exposed to managed code; Assign has an empty body, so target stays
 * unchanged.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;

namespace std
{
    [MiscellaneousBits(64)]
    [NativeCppClass]
    [DebugInfoInPDB]
    internal struct NodeRef
    {
        [SpecialName]
        public unsafe static void Assign(NodeRef* target, NodeRef* source)
        {
        }
    }
}
