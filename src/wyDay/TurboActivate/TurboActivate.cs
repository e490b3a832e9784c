using System;

namespace wyDay.TurboActivate {
	/// <summary>
	/// The bits combine. 0x8 is not assigned, and the trial flags are 0x10 and 0x20.
	/// </summary>
	[Flags]
	public enum TA_Flags : uint {
		TA_SYSTEM           = 0x00000001, // check if activated on a per system basis
		TA_USER             = 0x00000002, // check if activated on a specific windows user
		TA_DISALLOW_VM      = 0x00000004, // don't allow inside VMs (per system only, implies TA_SYSTEM)
		TA_UNVERIFIED_TRIAL = 0x00000010, // there is an unverified trial (times out in three days)
		TA_VERIFIED_TRIAL   = 0x00000020, // there is a verified trial (doesn't time out)
	}

	/// <summary>
	/// Only bit 0x1 is defined.
	/// </summary>
	[Flags]
	public enum TA_DateCheckFlags : uint {
		TA_HAS_NOT_EXPIRED  = 0x00000001, // check if the expiration date has not passed
	}

	/// <summary>
	/// Genuine is 0, and only the first two values mean the licence is genuine.
	/// </summary>
	public enum IsGenuineResult {
		Genuine,                 // everything is Grrrrreat.....
		GenuineFeaturesChanged,  // everything is g00ood.....
		NotGenuine,              // not so good....
		NotGenuineInVM,          // not so good.... (and virtual)
		InternetError,           // can't connect to the server to check on status (and no grace period)
		Revoked,                 // darn, your status was revoked (by the publisher) <-- this one just hurts...
		InternetDelayed,         // could not complete check (ex. can't connect to server and grace period expired [which usually means internet is disconnected])
	}
}
