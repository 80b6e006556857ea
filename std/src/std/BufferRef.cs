/*
 * Native C++ value type exposed to managed code; Assign passes both target and source pointers
 * straight to Module1.bgt.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;

namespace std
{
    [DebugInfoInPDB]
    [NativeCppClass]
    [MiscellaneousBits(64)]
    internal struct BufferRef
    {
        [SpecialName]
        public unsafe static void Assign(BufferRef* target, BufferRef* source)
        {
            Module1.bgt(target, source);
        }
    }
}
