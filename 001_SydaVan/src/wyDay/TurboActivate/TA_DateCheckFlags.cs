/*
 * Flags enum on uint with a single bit, TA_HAS_NOT_EXPIRED, set to 1.
 */
using System;

namespace wyDay.TurboActivate
{
    [Flags]
    public enum TA_DateCheckFlags : uint
    {
        TA_HAS_NOT_EXPIRED = 1
    }
}
