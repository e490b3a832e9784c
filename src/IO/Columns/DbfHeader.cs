namespace SydaVan.IO.Columns
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// The 32-byte dBase III file header, written byte for byte by DbfWriter through Marshal.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
	public struct DbfHeader
	{
		public byte version;
		public byte updateYear;
		public byte updateMonth;
		public byte updateDay;
		public int numRecords;
		public short headerLen;
		public short recordLen;
		public short reserved1;
		public byte incompleteTrans;
		public byte encryptionFlag;
		public int reserved2;
		public long reserved3;
		public byte MDX;
		public byte language;
		public short reserved4;
	}

	/// <summary>
	/// The 32-byte dBase III field descriptor that follows the header, one per field.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
	public struct DbfField
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string fieldName;
		public char fieldType;
		public int address;
		public short fieldLen;
		public char char_C;
		public char char_Exclaim;
		public byte workArea;
		public short reserved2;
		public byte flag;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
		public byte[] reserved3;
		public byte indexFlag;
	}
}
