/*
 * Runs the forms that Program.CreateForm builds against real SQLite databases, created for each
 * test from the two SQL scripts inside a fresh temp folder that becomes the current directory, so
 * the relative "windows\..." data sources resolve there. Tests drive the forms through control
 * names and menu item clicks, then compare the cities table read back through Rows with the rows
 * expected. One test starts the built program under mono to check its exit code and standard
 * error.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using PPC_Manila_2._1_Weather_City_Editor_v1._0;
using Xunit;

// Each test changes the process's current directory.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WeatherCityEditor.Tests
{
	/// <summary>
	/// Drives the forms as Program makes them, in a fresh folder holding both databases.
	/// </summary>
	public class FormTests : IDisposable
	{
		/// <summary>
		/// Matches Program's data source without the page size; being relative, it opens the
		/// database this test's constructor wrote.
		/// </summary>
		private const string Cities = "data source=\"windows\\2330fc3c_manila\"";
		private const string Eastern = "(GMT-05:00) Eastern Time (US & Canada)";
		/// <summary>
		/// Captured when the field initializers run, before the constructor changes the current
		/// directory.
		/// </summary>
		private readonly string msOldDirectory = Directory.GetCurrentDirectory();
		/// <summary>
		/// A new Guid name gives each test its own empty folder.
		/// </summary>
		private readonly string msFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		// The SQL files and the program, beside this assembly's unshadowed location.
		private static readonly string msOutput = AppDomain.CurrentDomain.BaseDirectory;

		public FormTests()
		{
			Directory.CreateDirectory(msFolder);
			Directory.SetCurrentDirectory(msFolder);
			// The scripts are read from the output folder by absolute path, while the databases
			// are written relative to the new current directory.
			Execute("data source=\"windows\\TimeZones.db\"", File.ReadAllText(Path.Combine(msOutput, "TimeZones.sql")));
			Execute(Cities, File.ReadAllText(Path.Combine(msOutput, "cities.sql")));
		}

		public void Dispose()
		{
			// The old directory is restored first, so the folder is no longer current when it is
			// deleted.
			Directory.SetCurrentDirectory(msOldDirectory);
			Directory.Delete(msFolder, true);
		}

		private static void Execute(string sConnect, string sSql)
		{
			using (SQLiteConnection db = new SQLiteConnection(sConnect))
			{
				db.Open();
				// One ExecuteNonQuery runs the whole script.
				new SQLiteCommand(sSql, db).ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Every cities row as text, ordered by id.
		/// </summary>
		private static List<string> Rows()
		{
			List<string> rows = new List<string>();
			using (SQLiteConnection db = new SQLiteConnection(Cities))
			{
				db.Open();
				SQLiteDataReader reader = new SQLiteCommand("select * from cities order by id", db).ExecuteReader();
				while (reader.Read())
				{
					object[] values = new object[reader.FieldCount];
					reader.GetValues(values);
					// A null or DBNull value joins as an empty field, which is the empty field
					// after the city name in the expected rows.
					rows.Add(string.Join("|", values));
				}
			}
			return rows;
		}

		private static Form Open(params string[] args)
		{
			// CreateForm must return a form here; on a usage or not-found error it returns null
			// and Show would throw.
			Form form = Program.CreateForm(args);
			form.Show();
			return form;
		}

		private static Control Find(Form form, string sName)
		{
			// Looks only at the form's direct children and returns null for an unknown name.
			return form.Controls[sName];
		}

		private static ComboBox Zones(Form form)
		{
			return (ComboBox)Find(form, "comboBoxTimeZone");
		}

		[Fact]
		public void AddInsertsOnePastTheHighestIdWithTheChosenZone()
		{
			Form form = Open("add", "United States");
			Assert.True(Find(form, "textBoxState").Visible);
			Find(form, "textBoxCity").Text = "Albany";
			Find(form, "textBoxState").Text = "NY";
			Find(form, "textBoxWeatherCode").Text = "NAM|US|NY|ALBANY";
			// With no zone chosen, the click leaves the form open and adds no row.
			form.Menu.MenuItems[0].PerformClick();
			Assert.False(form.IsDisposed);
			Assert.Equal(5, Rows().Count);
			Zones(form).SelectedIndex = Zones(form).FindStringExact(Eastern);
			form.Menu.MenuItems[0].PerformClick();

			List<string> rows = Rows();
			Assert.True(form.IsDisposed);
			Assert.Equal(6, rows.Count);
			// Id 6 is one past the five seeded rows; -300 is GMT-05:00 as minutes, -5 × 60.
			Assert.Equal("6|Albany||NY|United States|0|0|NAM|US|NY|ALBANY|-300|35", rows[5]);
		}

		[Fact]
		public void CopyFillsTheFormFromTheRowAndAddsASecondRow()
		{
			Form form = Open("copy", "3");
			Assert.Equal("Copy City", form.Text);
			Assert.Equal("Toronto", Find(form, "textBoxCity").Text);
			Assert.Equal("ON", Find(form, "textBoxState").Text);
			Assert.Equal("NAM|CA|ON|TORONTO", Find(form, "textBoxWeatherCode").Text);
			Assert.Equal(Eastern, Zones(form).Text);
			form.Menu.MenuItems[0].PerformClick();

			// The copy gets new id 6 and zero latitude and longitude, not the source row's id.
			Assert.Equal("6|Toronto||ON|Canada|0|0|NAM|CA|ON|TORONTO|-300|35", Rows()[5]);
		}

		[Fact]
		public void ViewDisablesEveryField()
		{
			Form form = Open("view", "1");
			Assert.Equal("View City", form.Text);
			Assert.Equal("Seattle", Find(form, "textBoxCity").Text);
			foreach (string sName in new string[] {"textBoxCity", "textBoxState", "textBoxWeatherCode", "comboBoxTimeZone"})
			{
				Assert.False(Find(form, sName).Enabled, sName);
			}
			Assert.False(form.Menu.MenuItems[0].Enabled);
		}

		[Fact]
		public void EditSavesThatRowAloneAndKeepsItsLatitudeAndLongitude()
		{
			List<string> before = Rows();
			Form form = Open("edit", "2");
			Assert.Equal("Edit City", form.Text);
			Assert.Equal("Save City", form.Menu.MenuItems[0].Text);
			Find(form, "textBoxCity").Text = "Evanston";
			Zones(form).SelectedIndex = Zones(form).FindStringExact(Eastern);
			form.Menu.MenuItems[0].PerformClick();

			// Only the city name and the zone's values change; latitude 41.88 and longitude -87.63
			// stay.
			before[1] = "2|Evanston||IL|United States|41.88|-87.63|NAM|US|IL|CHICAGO|-300|35";
			Assert.Equal(before, Rows());
		}

		[Fact]
		public void DeleteShowsTheCityAndRemovesThatRowAlone()
		{
			List<string> before = Rows();
			Form form = Open("delete", "4");
			Assert.Equal("United Kingdom", Find(form, "labelCountry").Text);
			Assert.Equal("", Find(form, "labelState").Text);
			Assert.Equal("London", Find(form, "labelCity").Text);
			form.Menu.MenuItems[0].PerformClick();

			// Rows are ordered by id, so index 3 holds id 4.
			before.RemoveAt(3);
			Assert.Equal(before, Rows());
		}

		[Fact]
		public void DeleteOfAnIdThatNoRowHasRemovesNothing()
		{
			List<string> before = Rows();
			// Built directly, since CreateForm would refuse id 999 before any form exists.
			DeleteCity form = new DeleteCity();
			form.Id = 999;
			form.Show();
			form.Menu.MenuItems[0].PerformClick();

			Assert.True(form.IsDisposed);
			Assert.Equal(before, Rows());
		}

		[Fact]
		public void CancelClosesBothFormsAndChangesNothing()
		{
			List<string> before = Rows();
			foreach (string sCommand in new string[] {"edit", "delete"})
			{
				Form form = Open(sCommand, "1");
				// The second menu item cancels, closing the form without writing.
				form.Menu.MenuItems[1].PerformClick();
				Assert.True(form.IsDisposed, sCommand);
			}
			Assert.Equal(before, Rows());
		}

		[Fact]
		public void TheStartRefusesAnUnknownIdOrCommandWithExitCodeOne()
		{
			string sExe = Path.Combine(msOutput, "WeatherCityEditor.exe");
			foreach (string[] run in new string[][] {
				new string[] {"view 999", "no city has id 999"},
				new string[] {"list", "usage: add COUNTRY | copy ID | view ID | edit ID | delete ID"}})
			{
				ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + sExe + "\" " + run[0]);
				info.UseShellExecute = false;
				info.RedirectStandardError = true;
				Process process = Process.Start(info);
				// Standard error is read to its end before WaitForExit, so a full pipe cannot
				// block the child.
				string sError = process.StandardError.ReadToEnd();
				process.WaitForExit();
				Assert.Equal(1, process.ExitCode);
				Assert.Equal(run[1], sError.Trim());
			}
		}

		[Fact]
		public void TheStateBoxIsHiddenOutsideTheUnitedStatesAndCanadaButStateIsSaved()
		{
			Assert.True(Find(Open("view", "3"), "textBoxState").Visible);

			AddCity form = (AddCity)Program.CreateForm(new string[] {"edit", "5"});
			// State is set after CreateForm and before Show, so the saved row shows "BE" although
			// the box is hidden.
			form.State = "BE";
			form.Show();
			Assert.False(Find(form, "textBoxState").Visible);
			form.Menu.MenuItems[0].PerformClick();
			Assert.Equal("5|Berlin||BE|Germany|52.52|13.4|EUR|DE|GM003|BERLIN|60|110", Rows()[4]);
		}

		[Fact]
		public void NoZoneIsSelectedWhenNoIndexEqualsMsidOrInModeZero()
		{
			AddCity form = (AddCity)Program.CreateForm(new string[] {"view", "1"});
			// Overrides the Msid read from the row; 999 matches no index of the zone list.
			form.Msid = 999;
			form.Show();
			Assert.Equal(-1, Zones(form).SelectedIndex);

			form = (AddCity)Program.CreateForm(new string[] {"add", "Canada"});
			// In add mode no zone is preselected even with an Msid set, yet all 6 zones are
			// listed.
			form.Msid = 35;
			form.Show();
			Assert.Equal(-1, Zones(form).SelectedIndex);
			Assert.Equal(6, Zones(form).Items.Count);
		}
	}
}
