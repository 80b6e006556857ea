/*
 * Native C++ value type exposed to managed code; Assign has an empty body, so target stays
 * unchanged.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;

namespace std
{
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    [NativeCppClass]
    internal struct SlotRef
    {
        [SpecialName]
        public unsafe static void Assign(SlotRef* target, SlotRef* source)
        {
        }
    }
}
