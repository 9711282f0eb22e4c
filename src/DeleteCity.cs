/*
 * A confirmation form that deletes one row from the cities table. The caller sets Country, State
 * and City, which are shown only for display, and Id, which alone decides the row removed. Delete
 * runs a parameterized delete inside a transaction, commits it, vacuums the database and closes
 * the form. Cancel closes without opening the database.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data;

namespace PPC_Manila_2._1_Weather_City_Editor_v1._0
{
	/// <summary>
	/// Summary description for DeleteCity.
	/// </summary>
	public class DeleteCity : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.Label labelCountry;
		private System.Windows.Forms.Label labelState;
		private System.Windows.Forms.Label labelCity;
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


		/// <summary>
		/// Id of the row to delete; if no row has this id, the delete changes nothing and the form
		/// still closes.
		/// </summary>
		private System.Int32 iId;
		public System.Int32 Id
		{
			get
			{
				return this.iId;
			}
			set
			{
				this.iId = value;
			}
		}

		/// <summary>
		/// Points at the same database file as the connection string in AddCity.
		/// </summary>
		private System.String msConnectString = "data source=\"windows\\2330fc3c_manila\";Page Size=4096";

		public DeleteCity()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.labelCountry = new System.Windows.Forms.Label();
			this.labelState = new System.Windows.Forms.Label();
			this.labelCity = new System.Windows.Forms.Label();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.label1.ForeColor = System.Drawing.Color.Red;
			this.label1.Location = new System.Drawing.Point(3, 26);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(234, 20);
			this.label1.Text = "Are you sure that you";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.label2.ForeColor = System.Drawing.Color.Red;
			this.label2.Location = new System.Drawing.Point(0, 57);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(240, 20);
			this.label2.Text = "want to delete this city?";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelCountry
			// 
			this.labelCountry.Location = new System.Drawing.Point(3, 129);
			this.labelCountry.Name = "labelCountry";
			this.labelCountry.Size = new System.Drawing.Size(234, 20);
			this.labelCountry.Text = "label3";
			this.labelCountry.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelState
			// 
			this.labelState.Location = new System.Drawing.Point(3, 161);
			this.labelState.Name = "labelState";
			this.labelState.Size = new System.Drawing.Size(233, 20);
			this.labelState.Text = "label3";
			this.labelState.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelCity
			// 
			this.labelCity.Location = new System.Drawing.Point(3, 192);
			this.labelCity.Name = "labelCity";
			this.labelCity.Size = new System.Drawing.Size(233, 20);
			this.labelCity.Text = "label4";
			this.labelCity.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Delete";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "Cancel";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// DeleteCity
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.labelCity);
			this.Controls.Add(this.labelState);
			this.Controls.Add(this.labelCountry);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "DeleteCity";
			this.Text = "Delete City";
			this.Load += new System.EventHandler(this.DeleteCity_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The three labels show designer placeholder text until this handler replaces it with the
		/// values the caller set.
		/// </summary>
		private void DeleteCity_Load(object sender, System.EventArgs e)
		{
			this.labelCountry.Text = this.Country;
			this.labelState.Text = this.State;
			this.labelCity.Text = this.City;
		}

		/// <summary>
		/// The connection is opened here and closed only at the end of this handler.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			SQLiteConnection dbCities;
			dbCities = new SQLiteConnection(this.msConnectString);
			dbCities.Open();
			

			SQLiteCommand cmd = new SQLiteCommand(dbCities);
			cmd.Transaction = dbCities.BeginTransaction();
			cmd.CommandText = "delete from cities where id = @pId";
			SQLiteParameter pParamId = new SQLiteParameter("@pId", DbType.Int32);
			cmd.Parameters.Add(pParamId);
			cmd.Parameters[@"@pId"].Value = this.Id;
			cmd.ExecuteNonQuery();
			cmd.Transaction.Commit();			

			// The command is reused for Vacuum, so its parameters are cleared first; the vacuum
			// comes after the commit because SQLite refuses VACUUM inside a transaction.
			cmd.Parameters.Clear();
			cmd.CommandText = "Vacuum";
			cmd.ExecuteNonQuery();


			dbCities.Close();
			this.Close();
		}
	}
}
