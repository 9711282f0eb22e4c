using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;

namespace PPC_Manila_2._1_Weather_City_Editor_v1._0
{
	/// <summary>
	/// Opens AddCity or DeleteCity for one command: add COUNTRY, or copy, view, edit or delete
	/// with the id of a city.
	/// </summary>
	public class Program
	{
		private static System.String msConnectString = "data source=\"windows\\2330fc3c_manila\";Page Size=4096";

		[STAThread]
		static void Main(string[] args)
		{
			Form form = CreateForm(args);
			if (form == null)
			{
				Environment.ExitCode = 1;
				return;
			}
			Application.Run(form);
		}

		/// <summary>
		/// Returns the form with its properties set, or null once one line has gone to standard
		/// error. Copy, view and edit are AddCity's modes 1, 2 and 3.
		/// </summary>
		public static Form CreateForm(string[] args)
		{
			if ((args.Length == 2) && (args[0] == "add"))
			{
				AddCity addCity = new AddCity();
				addCity.Country = args[1];
				return addCity;
			}
			int iMode = Array.IndexOf(new string[] {"copy", "view", "edit", "delete"}, (args.Length == 2) ? args[0] : "") + 1;
			int iId = 0;
			if ((iMode == 0) || !Int32.TryParse(args[1], out iId))
			{
				Console.Error.WriteLine("usage: add COUNTRY | copy ID | view ID | edit ID | delete ID");
				return null;
			}

			SQLiteConnection dbCities;
			dbCities = new SQLiteConnection(msConnectString);
			SQLiteCommand cmd = new SQLiteCommand("select cityName, state, country, accuweatherCode, msid from cities where id = @pId", dbCities);
			cmd.Parameters.Add(new SQLiteParameter("@pId", DbType.Int32));
			cmd.Parameters[@"@pId"].Value = iId;
			DataTable dtCity = new DataTable();
			dbCities.Open();
			new SQLiteDataAdapter(cmd).Fill(dtCity);
			dbCities.Close();
			if (dtCity.Rows.Count == 0)
			{
				Console.Error.WriteLine("no city has id " + iId);
				return null;
			}

			DataRow oRow = dtCity.Rows[0];
			if (iMode == 4)
			{
				DeleteCity deleteCity = new DeleteCity();
				deleteCity.Country = oRow["country"].ToString();
				deleteCity.State = oRow["state"].ToString();
				deleteCity.City = oRow["cityName"].ToString();
				deleteCity.Id = iId;
				return deleteCity;
			}
			AddCity city = new AddCity();
			city.Mode = iMode;
			city.Country = oRow["country"].ToString();
			city.State = oRow["state"].ToString();
			city.City = oRow["cityName"].ToString();
			city.Code = oRow["accuweatherCode"].ToString();
			city.Msid = Convert.ToInt32(oRow["msid"]);
			if (iMode == 3)
			{
				city.Rowid = iId;
			}
			return city;
		}
	}
}
