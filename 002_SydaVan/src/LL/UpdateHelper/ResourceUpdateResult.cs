/*
 * Result codes for a resource update: UpdateOK is 0 and NoUpdates is 2, and every failure is
 * negative, from -1 to -10.
 */
namespace SydaVan.LL.UpdateHelper
{
	public enum ResourceUpdateResult
	{
		SortRunning		= -10,
		HTTPerror		= -9,
		FTPerror		= -8,
		SwitchError		= -7,
		SystemSettingsError = -6,
		SystemSettingsNotFound = -5,
		InvalidLicence	= -4,
		LoggingError	= -3,
		AlreadyRunning  = -2, 
		Failed			= -1,
		UpdateOK		= 0,
		NoUpdates = 2
	}
}
