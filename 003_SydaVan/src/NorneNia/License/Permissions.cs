/*
 * Holds one license's settings, filled in by the caller through plain properties with no checks,
 * and works out the time left from Expires against the UTC clock. DaysLeft counts exact time to
 * Expires. GracePeriod and LicenceExpired both add a fixed seven days after Expires and compare
 * whole dates, so the two always agree on where the grace window ends.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Metro;

namespace SydaVan.NorneNia.License
{
	public class Permissions
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string productKey;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool multipleInvocations;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime expires;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool notGenuineOrRevoked;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string company;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool automation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool odbc;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ProductEdition productEdition;

		public string ProductKey
		{
			get
			{
				return this.productKey;
			}
			set
			{
				this.productKey = value;
			}
		}

		public bool MultipleInvocations
		{
			get
			{
				return this.multipleInvocations;
			}
			set
			{
				this.multipleInvocations = value;
			}
		}

		public DateTime Expires
		{
			get
			{
				return this.expires;
			}
			set
			{
				this.expires = value;
			}
		}

		public double DaysLeft
		{
			get
			{
				// Exact fractional days, for example 2.5 half a day after noon two days ahead; it
				// turns negative once Expires has passed. DateTime subtraction ignores Kind, so
				// Expires is treated as if it were UTC.
				TimeSpan timeSpan = this.Expires - DateTime.UtcNow;
				return timeSpan.TotalDays;
			}
		}

		public bool NotGenuineOrRevoked
		{
			get
			{
				return this.notGenuineOrRevoked;
			}
			set
			{
				this.notGenuineOrRevoked = value;
			}
		}

		public string Company
		{
			get
			{
				return this.company;
			}
			set
			{
				this.company = value;
			}
		}

		public int GracePeriod
		{
			get
			{
				int num = 7;
				// The end of grace is Expires plus seven days, cut to midnight, so the time of day
				// on Expires drops out.
				DateTime date = this.Expires.AddDays((double)num).Date;
				TimeSpan timeSpan = date.Subtract(DateTime.UtcNow.Date);
				// Both sides are midnights, so the cast loses nothing. For example, Expires on day
				// 10 at 15:00 gives a grace end on day 17, which returns 5 on day 12 and 0 on day
				// 17.
				int gracePeriod = (int)timeSpan.TotalDays;
				return gracePeriod;
			}
		}

		public bool LicenceExpired
		{
			get
			{
				int num = 7;
				DateTime now = DateTime.UtcNow.Date;
				DateTime date = this.Expires.AddDays((double)num).Date;
				// This is a strict comparison. On the last grace day GracePeriod is 0 and this is
				// still false; it turns true from the next day, when GracePeriod is negative.
				bool flag = now > date;
				return flag;
			}
		}

		public bool Automation
		{
			get
			{
				return this.automation;
			}
			set
			{
				this.automation = value;
			}
		}

		public bool ODBC
		{
			get
			{
				return this.odbc;
			}
			set
			{
				this.odbc = value;
			}
		}

		public ProductEdition ProductEdition
		{
			get
			{
				return this.productEdition;
			}
			set
			{
				this.productEdition = value;
			}
		}
	}
}
