/*
 * Native C++ value type exposed to managed code; Assign has an empty body, so target stays
 * unchanged.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;

namespace std
{
    [DebugInfoInPDB]
    [NativeCppClass]
    [MiscellaneousBits(64)]
    internal struct PairRef
    {
        [SpecialName]
        public unsafe static void Assign(PairRef* target, PairRef* source)
        {
        }
    }
}
