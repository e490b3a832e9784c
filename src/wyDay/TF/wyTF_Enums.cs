using System;


namespace wyDay.TF
{
	/// <summary>
	/// Invoked with the lease status inside StatusArgs.
	/// </summary>
	public delegate void LeaseCallbackHandler(object sender, StatusArgs e);

	/// <summary>
	/// The lease callback defines what happened when
	/// </summary>
	public enum TF_LeaseStatus : uint
	{
		/// <summary>
		/// Cannot contact the server to renew the lease and there's no internet connection
		/// </summary>
		TF_CB_EXPIRED,


		/// <summary>
		/// Cannot contact the server to renew the lease, yet there is an internet connection.
		/// This means that the user has either been banned or the account has been deleted
		/// </summary>
		TF_CB_EXPIRED_INET,

		/// <summary>
		/// The features have been changed on the server (trial days or which features were included)
		/// </summary>
		TF_CB_FEATURES_CHANGED
	}

	/// <summary>
	/// Do you want to check for system or user?
	/// </summary>
	[Flags]
	public enum TF_Flags : uint
	{

		/// <summary>
		/// Check if activated on a per system basis
		/// </summary>
		TF_SYSTEM = 0x1,

		/// <summary>
		/// Check if the lease activated based on user
		/// </summary>
		TF_USER = 0x2
	}


	/// <summary>
	/// A single-bit flag. 0 means no date check.
	/// </summary>
	[Flags]
	public enum TF_DateCheckFlags : uint
	{
		
		/// <summary>
		/// Check if the lease has not expired (server time)
		/// </summary>
		TF_HAS_NOT_EXPIRED = 0x1
	}
}
