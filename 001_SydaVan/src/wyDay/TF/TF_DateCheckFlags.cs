/*
 * Flags enum on uint with a single bit, TF_HAS_NOT_EXPIRED, set to 1.
 */
using System;

namespace wyDay.TF
{
    [Flags]
    public enum TF_DateCheckFlags : uint
    {
        TF_HAS_NOT_EXPIRED = 1
    }
}
