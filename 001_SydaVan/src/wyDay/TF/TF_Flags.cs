/*
 * Bit flags on uint: TF_SYSTEM is 1, TF_USER is 2, and both combined give 3.
 */
using System;

namespace wyDay.TF
{
    [Flags]
    public enum TF_Flags : uint
    {
        TF_SYSTEM = 1u,
        TF_USER = 2u
    }
}
