/*
 * Supplies the current time as a DateTime through a read-only property.
 */
using System;

namespace ER.Engine
{
    internal interface ITimeProvider
    {
        DateTime Now { get; }
    }
}
