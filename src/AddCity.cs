/*
 * A form that adds, copies, views or edits one row of the cities table in a SQLite database. The
 * caller sets Country, State, City, Code, Mode, Msid and Rowid before showing it. On load, the
 * form fills the time zone list from a separate TimeZones database and, in modes 1 to 3,
 * preselects an entry and prefills the text boxes. The Add menu item then either inserts a new row
 * or, in mode 3, updates row Rowid, inside a transaction. After the write it vacuums the database
 * and closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;

namespace PPC_Manila_2._1_Weather_City_Editor_v1._0
{
	/// <summary>
	/// Summary description for AddCity.
	/// </summary>
	public class AddCity : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label labelState;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxCity;
		private System.Windows.Forms.TextBox textBoxWeatherCode;
		private System.Windows.Forms.ComboBox comboBoxTimeZone;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.TextBox textBoxState;
		private System.Windows.Forms.Label labelCountry;
		private System.Windows.Forms.Label labelStateDigits;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.String sCountry;
		public System.String Country
		{
			get
			{
				return this.sCountry;
			}
			set
			{
				this.sCountry = value;
			}
		}

		private System.String sState;
		public System.String State
		{
			get
			{
				return this.sState;
			}
			set
			{
				this.sState = value;
			}
		}

		private System.String sCity;
		public System.String City
		{
			get
			{
				return this.sCity;
			}
			set
			{
				this.sCity = value;
			}
		}

		private System.String sCode;
		public System.String Code
		{
			get
			{
				return this.sCode;
			}
			set
			{
				this.sCode = value;
			}
		}

		/// <summary>
		/// Selects how the form behaves: 0 is add (set by the constructor), 1 is copy, 2 is view
		/// only and 3 is edit. Any other value behaves as add in both the load and save code.
		/// </summary>
		private System.Int32 iMode;
		public System.Int32 Mode
		{
			get
			{
				return this.iMode;
			}
			set
			{
				this.iMode = value;
			}
		}

		/// <summary>
		/// Time zone index of the city being shown; load matches it against each entry's Index to
		/// preselect one, but only in modes 1 to 3.
		/// </summary>
		private System.Int32 iMsid;
		public System.Int32 Msid
		{
			get
			{
				return this.iMsid;
			}
			set
			{
				this.iMsid = value;
			}
		}

		/// <summary>
		/// Id of the cities row that mode 3 updates; the insert path ignores it.
		/// </summary>
		private System.Int32 iRowid;
		public System.Int32 Rowid
		{
			get
			{
				return this.iRowid;
			}
			set
			{
				this.iRowid = value;
			}
		}

		/// <summary>
		/// Connection to the cities database; the save handler does nothing while this is empty.
		/// </summary>
		private System.String msConnectString = "data source=\"windows\\2330fc3c_manila\";Page Size=4096";

		public AddCity()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Starting in add mode means a caller that never sets Mode gets a blank Add form.
			this.iMode = 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.labelState = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxCity = new System.Windows.Forms.TextBox();
			this.textBoxWeatherCode = new System.Windows.Forms.TextBox();
			this.comboBoxTimeZone = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxState = new System.Windows.Forms.TextBox();
			this.labelCountry = new System.Windows.Forms.Label();
			this.labelStateDigits = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Add";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "Cancel";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// labelState
			// 
			this.labelState.Location = new System.Drawing.Point(3, 46);
			this.labelState.Name = "labelState";
			this.labelState.Size = new System.Drawing.Size(37, 20);
			this.labelState.Text = "State";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(3, 129);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(45, 20);
			this.label2.Text = "City";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(3, 190);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(127, 20);
			this.label3.Text = "AccuWeatherCode";
			// 
			// textBoxCity
			// 
			this.textBoxCity.Location = new System.Drawing.Point(3, 152);
			this.textBoxCity.Name = "textBoxCity";
			this.textBoxCity.Size = new System.Drawing.Size(234, 21);
			this.textBoxCity.TabIndex = 4;
			// 
			// textBoxWeatherCode
			// 
			this.textBoxWeatherCode.Location = new System.Drawing.Point(3, 213);
			this.textBoxWeatherCode.Name = "textBoxWeatherCode";
			this.textBoxWeatherCode.Size = new System.Drawing.Size(234, 21);
			this.textBoxWeatherCode.TabIndex = 5;
			// 
			// comboBoxTimeZone
			// 
			this.comboBoxTimeZone.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.comboBoxTimeZone.Location = new System.Drawing.Point(3, 96);
			this.comboBoxTimeZone.Name = "comboBoxTimeZone";
			this.comboBoxTimeZone.Size = new System.Drawing.Size(234, 20);
			this.comboBoxTimeZone.TabIndex = 6;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(3, 73);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(69, 20);
			this.label4.Text = "Time Zone";
			// 
			// textBoxState
			// 
			this.textBoxState.Location = new System.Drawing.Point(46, 45);
			this.textBoxState.Name = "textBoxState";
			this.textBoxState.Size = new System.Drawing.Size(48, 21);
			this.textBoxState.TabIndex = 13;
			// 
			// labelCountry
			// 
			this.labelCountry.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.labelCountry.Location = new System.Drawing.Point(5, 13);
			this.labelCountry.Name = "labelCountry";
			this.labelCountry.Size = new System.Drawing.Size(232, 20);
			this.labelCountry.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelStateDigits
			// 
			this.labelStateDigits.Location = new System.Drawing.Point(100, 46);
			this.labelStateDigits.Name = "labelStateDigits";
			this.labelStateDigits.Size = new System.Drawing.Size(100, 20);
			this.labelStateDigits.Text = "(2 digits)";
			// 
			// AddCity
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.labelStateDigits);
			this.Controls.Add(this.labelCountry);
			this.Controls.Add(this.textBoxState);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.comboBoxTimeZone);
			this.Controls.Add(this.textBoxWeatherCode);
			this.Controls.Add(this.textBoxCity);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.labelState);
			this.Menu = this.mainMenu1;
			this.Name = "AddCity";
			this.Text = "Add City";
			this.Load += new System.EventHandler(this.AddCity_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Cancel closes without touching either database.
		/// </summary>
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void AddCity_Load(object sender, System.EventArgs e)
		{
			// The time zones come from their own database file; the cities database is opened only
			// on save.
			SQLiteConnection dbTimeZones;
			dbTimeZones = new SQLiteConnection("data source=\"windows\\TimeZones.db\";Page Size=4096");

			SQLiteDataAdapter daTZ = new SQLiteDataAdapter();
			daTZ.SelectCommand = new SQLiteCommand("select * from TimeZones order by name", dbTimeZones);
			dbTimeZones.Open();
			DataSet dsTZ = new DataSet();
			daTZ.Fill(dsTZ);
			// Fill was given no table name, so the rows land in the data set table named "Table".
			int cnt = dsTZ.Tables["Table"].Rows.Count;
			this.comboBoxTimeZone.Items.Clear();
			int iTarget = -1;
			for(int j = 0;j < cnt;j++)
			{
				DataRow oRow = dsTZ.Tables["Table"].Rows[j];
				// Columns are read by position: column 0 is the index, column 1 the offset and
				// column 2 the display name; Int32.Parse throws if either number column is not an
				// integer.
				TimeZoneEntry entry = new TimeZoneEntry(oRow.ItemArray[2].ToString(), Int32.Parse(oRow.ItemArray[0].ToString()), Int32.Parse(oRow.ItemArray[1].ToString()));
					// Example: with Msid 35, if the row at j = 4 has index 35, iTarget becomes 4
					// and that entry is selected; if several rows match, the last one wins; if
					// none match, nothing is selected and the Add item will refuse to save.
					if ((Mode == 1) || (Mode == 2) || (Mode == 3))
					{
						if (entry.Index == Msid)
						{
							iTarget = j;
						}				
					}
				this.comboBoxTimeZone.Items.Add(entry);
			}
			if (iTarget > -1)
			{
				this.comboBoxTimeZone.SelectedIndex = iTarget;
			}
			dbTimeZones.Close();

			// The state controls are shown only for these two countries; elsewhere the hidden box
			// still holds its text (State in modes 1 to 3), and that text is still saved.
			if ((Country != "United States") && (Country != "Canada"))
			{
				textBoxState.Visible = false;
				labelState.Visible = false;
				labelStateDigits.Visible = false;
			}

			labelCountry.Text = Country;
			// Modes 2 and 3 both pass through this branch, so the "Copy City" title is replaced
			// just below for them.
			if ((Mode == 1) || (Mode == 2) || (Mode == 3))
			{
				textBoxCity.Text = City;
				textBoxState.Text = State;
				textBoxWeatherCode.Text = Code;
				this.Text = "Copy City";
			}
			// View mode disables every input and blanks the save item, leaving Cancel as the only
			// action.
			if (Mode == 2)
			{
					this.comboBoxTimeZone.Enabled = false;
					this.Text = "View City";
					textBoxCity.Enabled = false;
					textBoxState.Enabled = false;
					textBoxWeatherCode.Enabled = false;
					menuItem1.Text = "";
					menuItem1.Enabled = false;
			}
			if (Mode == 3)
			{
				menuItem1.Text = "Save City";
				this.Text = "Edit City";
			}
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			// An empty connection string, or no time zone chosen, saves nothing and leaves the form open.
			if ((this.msConnectString.Length == 0) || (this.comboBoxTimeZone.SelectedItem == null))
			{
				return;
			}
			SQLiteConnection dbCities;
			dbCities = new SQLiteConnection(this.msConnectString);
			dbCities.Open();
			SQLiteParameter pParamCityName = new SQLiteParameter("@pCityName");
			SQLiteParameter pParamState = new SQLiteParameter("@pState");
			SQLiteParameter pParamCountry = new SQLiteParameter("@pCountry");
			SQLiteParameter pParamAccuCode = new SQLiteParameter("@pAccuweatherCode");
			SQLiteParameter pParamTimezone = new SQLiteParameter("@pTimezone", DbType.Int32);
			SQLiteParameter pParamLong = new SQLiteParameter("@pLong", DbType.Double);
			SQLiteParameter pParamLat = new SQLiteParameter("@pLat", DbType.Double);
			SQLiteParameter pParamMsid = new SQLiteParameter("@pMsid", DbType.Int32);
			SQLiteParameter pParamRowid = new SQLiteParameter("@pRowid", DbType.Int32);

			SQLiteCommand cmd = new SQLiteCommand(dbCities);
			cmd.Transaction = dbCities.BeginTransaction();
			// An edit keeps the row's region, latitude and longitude as they are; an insert gives
			// the new row an id one above the current maximum, an empty region, and zero for
			// latitude and longitude.
			if (this.Mode == 3)
			{
				cmd.CommandText = "update cities set " + 
					"cityName=@pCityName, state=@pState, country=@pCountry, accuweatherCode=@pAccuweatherCode," + 
					"timezone=@pTimezone,msid=@pMsid where id=@pRowid";
			}
			else
			{
				cmd.CommandText = "insert into cities (id,cityName, region, state, country, latitude, longitude,accuweatherCode," +
					"timezone,msid) values ((select max(id)+1 from cities), @pCityName,'',@pState,@pCountry,@pLat,@pLong,@pAccuweatherCode,";
				cmd.CommandText += "@pTimezone,@pMsid)";
			}

			cmd.Parameters.Add(pParamCityName);
			cmd.Parameters[@"@pCityName"].Value = this.textBoxCity.Text;

			cmd.Parameters.Add(pParamState);
			cmd.Parameters[@"@pState"].Value = this.textBoxState.Text;

			cmd.Parameters.Add(pParamCountry);
			cmd.Parameters[@"@pCountry"].Value = this.Country;

			// Latitude and longitude are bound only for the insert, because the update text does
			// not reference them.
			if (this.Mode != 3)
			{
				cmd.Parameters.Add(pParamLat);
				cmd.Parameters[@"@pLat"].Value = 0;

				cmd.Parameters.Add(pParamLong);
				cmd.Parameters[@"@pLong"].Value = 0;
			}

			cmd.Parameters.Add(pParamAccuCode);
			cmd.Parameters[@"@pAccuweatherCode"].Value  = this.textBoxWeatherCode.Text;

			// The guard above ensures an item is selected, and load adds only TimeZoneEntry
			// objects, so this cast holds.
			TimeZoneEntry entry = (TimeZoneEntry)this.comboBoxTimeZone.SelectedItem;

			cmd.Parameters.Add(pParamTimezone);
			// The timezone column gets the offset and msid gets the index; that index is what load
			// later matches against Msid.
			cmd.Parameters[@"@pTimezone"].Value = entry.Offset;

			cmd.Parameters.Add(pParamMsid);
			cmd.Parameters[@"@pMsid"].Value = entry.Index;

			if (this.Mode == 3)
			{
				cmd.Parameters.Add(pParamRowid);
				cmd.Parameters[@"@pRowid"].Value = this.Rowid;
			}

			// Vacuum runs only after the commit, because SQLite rejects VACUUM inside an open
			// transaction.
			cmd.ExecuteNonQuery();
			cmd.Transaction.Commit();			

			cmd.CommandText = "Vacuum";
			cmd.ExecuteNonQuery();

			dbCities.Close();

			this.Close();
		}
	}
}
