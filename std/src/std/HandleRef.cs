/*
 * Native C++ value type exposed to managed code; Assign has an empty body and leaves target
 * exactly as it was.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
    [DebugInfoInPDB]
    [NativeCppClass]
    [MiscellaneousBits(64)]
    internal struct HandleRef
    {
        [SpecialName]
        public unsafe static void Assign(HandleRef* target, HandleRef* source)
        {
        }
    }
}
