/*
 * Event data pairing a record number with a DataRecord row; the constructor stores both as given,
 * and public setters let either be changed afterward.
 */
namespace SydaVan.Winforms.Designer.UserControls
{
	using System;

	public class CYSALINNavigatedEventArgs : EventArgs
	{
		private long currentRecordNumber;
		private SydaVan.LL.kbCsv.DataRecord row;

		/// <summary>
		/// No validation happens here: row may be null and recordNumber may be any long value,
		/// including negative ones.
		/// </summary>
		public CYSALINNavigatedEventArgs(long recordNumber, SydaVan.LL.kbCsv.DataRecord row)
		{
			currentRecordNumber = recordNumber;
			this.row = row;
		}

		public SydaVan.LL.kbCsv.DataRecord Row
		{
			get
			{
				return row;
			}
			set
			{
				row = value;
			}
		}

		public long CurrentRecordNumber
		{
			get
			{
				return currentRecordNumber;
			}
			set
			{
				currentRecordNumber = value;
			}
		}
	}
}
