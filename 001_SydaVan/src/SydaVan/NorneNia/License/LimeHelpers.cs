namespace SydaVan.NorneNia.License
{
	/// <summary>
	/// Specifies the licence band.
	/// </summary>
	public enum LicenseBand
	{
		/// <summary>
		/// Values are positional, so Platinum is 3 and comes after Bronze. Do not compare bands by
		/// number.
		/// </summary>
		Gold,
		Silver,
		Bronze,
		Platinum,
		Custom
	};

	/// <summary>
	/// Specifies the product edition when requesting licence on license server.
	/// </summary>
	public enum ProductEdition
	{
		/// <summary>
		/// Full edition
		/// </summary>
		Full,
		/// <summary>
		/// Evaluation edition		 
		/// </summary>
		Evaluation,
		/// <summary>
		/// Beta edition
		/// </summary>
		Beta
	};

	/// <summary>
	/// Return status for the reason for the outcome of the call.
	/// </summary>
	public enum LicenseStatus
	{
		/// <summary>
		/// Successful licence activation 
		/// </summary>
		Activated,
		/// <summary>
		/// Both failure and success states live here. Success and LeaseObtained come after the
		/// failures, so no range check can separate them.
		/// </summary>
		Expired,
		Revoked,
		NotGenuine,
		MaxActivationsUsed,
		NotActivated,
		NoFreeLeases,
		WrongProduct,
		ServerError,
		Success,
		LeaseObtained,
		Undefined,
		Unlicensed
	};
}
