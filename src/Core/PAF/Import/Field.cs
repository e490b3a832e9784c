/*
 * Describes one field of a fixed-width record by name, ID, start offset and length, and holds the
 * raw text read for it. Value gives that text trimmed, or null. ToString gives it untrimmed.
 */
using System;

namespace SydaVan.Core.PAF.Import
{
	public class Field
	{
		private string name;

		private int start;

		private int length;

		private string value;

		private string id = null;

		public int Length
		{
			get
			{
				return length;
			}
			set
			{
				length = value;
			}
		}

		public int Start
		{
			get
			{
				return start;
			}
			set
			{
				start = value;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string ID
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public string Value
		{
			get
			{
				// Null or empty text gives null, but whitespace-only text trims to an empty
				// string: for example, "  " gives "".
				return string.IsNullOrEmpty(this.value) ? null : this.value.Trim();
			}
			set
			{
				this.value = value;
			}
		}

		public string AsString => Value;

		public override string ToString()
		{
			return value;
		}
	}
}
