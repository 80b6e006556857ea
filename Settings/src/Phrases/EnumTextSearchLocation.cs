/*
 * Flags enum of text locations; subject and body together give the value 3.
 */
using System;

namespace Settings.Phrases
{
    [Flags]
    public enum EnumTextSearchLocation
    {
        locationSubject = 0x0001,
        locationBody = 0x0002
    }
}
