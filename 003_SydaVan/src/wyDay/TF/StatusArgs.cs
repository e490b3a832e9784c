/*
 * Event data that carries a TF_LeaseStatus value in its settable Status property.
 */
using System;

namespace wyDay.TF;
public class StatusArgs : EventArgs
{
	public TF_LeaseStatus Status { get; set; }
}
