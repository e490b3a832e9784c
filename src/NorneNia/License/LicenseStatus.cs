/*
 * Licence states: Activated is 0 and so the default. Members after WrongProduct (7) continue
 * implicitly from 8 (ServerError) to 12 (Unlicensed).
 */
namespace SydaVan.NorneNia.License
{
	public enum LicenseStatus
	{
		NotActivated = 5,
		Revoked = 2,
		Activated = 0,
		Expired = 1,
		NotGenuine = 3,
		MaxActivationsUsed = 4
		, NoFreeLeases = 6
		, WrongProduct = 7

		, ServerError
		, Success
		, LeaseObtained
		, Undefined
		, Unlicensed
	}
}
