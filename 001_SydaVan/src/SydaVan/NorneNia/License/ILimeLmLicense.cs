/*
 * Declares licence state flags, a settable Permissions value and operations for activation,
 * verification, floating leases and grace days, so callers can work against any implementing
 * licence object.
 */
namespace SydaVan.NorneNia.License
{
	/// <summary>
	/// describes the interface of the licencing object
	/// </summary>
	public interface ILimeLmLicense
	{
		bool IsFloating { get; set; }
		bool FailedToGetLease { get; set; }
			
		bool IsActivated { get; }
		bool IsGenuine { get; }
		bool NotGenuine { get; }
		bool InternetError { get; }
		bool IsRevoked{ get; }
		Permissions Permissions { get; set; }
			
		bool RetryVerification();
		void CleanUpFloat();
		void GetLease(string dataPath);
		void DropLease();
		void Deactivate();
		void CheckFloat(string datPath);
		void CheckActivate();
		int GraceDaysLeft();
	}
}
