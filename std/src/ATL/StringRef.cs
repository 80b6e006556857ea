/*
 * Assigns one 4-byte native string reference to another through its CStringData header, which sits
 * 16 bytes before the stored value.
 */
using Microsoft.VisualC;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ATL
{
    [NativeCppClass]
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct StringRef
    {
        [SpecialName]
        public unsafe static void AssignFromData(StringRef* target, StringRef* source)
        {
            // Example: a stored value of 1016 gives header 1000, and the returned header plus 16
            // is written into target.
            CStringData* h = Module1.ayb(*(int*) source - 16);
            *(int*) target = (int)((IntPtr) h + 16);
        }
    }
}
