/*
 * Event arguments that carry a single TF_LeaseStatus value to handlers.
 */
namespace wyDay.TF
{
    using System;
    using System.Runtime.CompilerServices;

    public class StatusArgs : EventArgs
    {
        public TF_LeaseStatus Status { get; set; }
    }
}
