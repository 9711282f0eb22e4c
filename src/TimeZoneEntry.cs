/*
 * Holds one time zone row for the combo box: a display name, an index and an offset. ToString
 * returns the display name, so the list shows names. CompareTo orders entries by that name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SQLite;

namespace PPC_Manila_2._1_Weather_City_Editor_v1._0
{
	internal class TimeZoneEntry : IComparable
	{
		private string msDisplayName;
		private string msId;
		private int mlIndex;
		private int mlOffset;
		/// <summary>
		/// Casting obj throws for anything that is not a TimeZoneEntry.
		/// </summary>
		public int CompareTo(object obj)
		{
			TimeZoneEntry objectToCompareTo = (TimeZoneEntry)obj;
			return this.msDisplayName.CompareTo(objectToCompareTo.DisplayName);
		}

		/// <summary>
		/// Being private, this constructor forces callers to supply all three values.
		/// </summary>
		private TimeZoneEntry()
		{

		}
	
		public string DisplayName
		{
			get
			{
				return this.msDisplayName;
			}
			set
			{
				this.msDisplayName = value;
			}
		}

		public int Index
		{
			get
			{
				return this.mlIndex;
			}
			set
			{
				this.mlIndex = value;
			}
		}

		public int Offset
		{
			get
			{
				return this.mlOffset;
			}
			set
			{
				this.mlOffset = value;
			}
		}
		public override string ToString()
		{
			return this.msDisplayName;
		}
		public TimeZoneEntry(string sDisplayName, int lIndex, int lOffset)
		{
			this.msDisplayName = sDisplayName;
			this.mlIndex = lIndex;
			this.mlOffset = lOffset;
		}
	}
}
