/*
 * Single-bit uint flags meant to be combined with |. No member uses 8, and TA_USER |
 * TA_VERIFIED_TRIAL gives 34.
 */
using System;

namespace wyDay.TurboActivate
{
    [Flags]
    public enum TA_Flags : uint
    {
        TA_SYSTEM = 1u,
        TA_USER = 2u,
        TA_DISALLOW_VM = 4u,
        TA_UNVERIFIED_TRIAL = 16u,                      
        TA_VERIFIED_TRIAL = 32u
    }
}
