/*
 * Plain mutable record for one field: two output names, an output and an input position, a
 * character and an input offset. Each property reads or writes its backing field directly, with no
 * checks or derived values.
 */
using System.Runtime.CompilerServices;

namespace SydaVan.Engine.Base
{
	public class FieldIndex
	{
		public FieldIndex()
		{
			// Only this character gets a start value; the names stay null and the indexes and
			// offset stay zero until set.
			offsetChar = ',';
		}

		public string OutputName
		{
			get
			{
				return outputName;
			}
			set
			{
				outputName = value;
			}
		}

		public string SqliteOutputName
		{
			get
			{
				return sqliteOutputName;
			}
			set
			{
				sqliteOutputName = value;
			}
		}

		public int OutputIndex
		{
			get
			{
				return outputIndex;
			}
			set
			{
				outputIndex = value;
			}
		}

		public int InputIndex
		{
			get
			{
				return inputIndex;
			}
			set
			{
				inputIndex = value;
			}
		}

		public char OffsetChar
		{
			get
			{
				return offsetChar;
			}
			set
			{
				offsetChar = value;
			}
		}

		public int InputOffset
		{
			get
			{
				return inputOffset;
			}
			set
			{
				inputOffset = value;
			}
		}

		private string outputName;

		private string sqliteOutputName;

		private int outputIndex;

		private int inputIndex;

		private char offsetChar;

		private int inputOffset;
	}
}
