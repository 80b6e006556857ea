/*
 * Serializable enum of three recipient kinds, numbered 0, 1 and 2 by default.
 */
using System;

namespace Settings.Advanced
{
    [Serializable]
    public enum EnumNotifRecipType
    {
        recipAdUser,
        recipAdGroup,
        recipExternalUser
    }
}
