using System;

using System.Drawing;


using System.ComponentModel;

using System.Windows.Forms;


namespace FendeVel

{
	/// <summary>

	/// Help > About: shows the program's title, which is the caption of the window that opens it.

	/// </summary>

	public class FormAbout : System.Windows.Forms.Form

	{

		private System.Windows.Forms.Label lTitle;

		private System.Windows.Forms.Button OK;



		/// <summary>

		/// Required designer variable.

		/// </summary>

		private System.ComponentModel.Container components = null;



		public FormAbout()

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

			this.lTitle = new System.Windows.Forms.Label();

			this.OK = new System.Windows.Forms.Button();

			this.SuspendLayout();

			// 

			// lTitle

			// 

			this.lTitle.Location = new System.Drawing.Point(16, 24);

			this.lTitle.Name = "lTitle";

			this.lTitle.Size = new System.Drawing.Size(304, 32);

			this.lTitle.TabIndex = 0;

			this.lTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			// 

			// OK

			// 

			this.OK.Location = new System.Drawing.Point(128, 72);

			this.OK.Name = "OK";

			this.OK.TabIndex = 1;

			this.OK.Text = "OK";

			this.OK.Click += new System.EventHandler(this.OK_Click);

			// 

			// FormAbout

			// 

			this.AcceptButton = this.OK;

			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);

			this.ClientSize = new System.Drawing.Size(336, 109);

			this.Controls.Add(this.OK);

			this.Controls.Add(this.lTitle);

			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;

			this.MaximizeBox = false;

			this.MinimizeBox = false;

			this.Name = "FormAbout";

			this.Text = "About";

			this.Load += new System.EventHandler(this.FormAbout_Load);

			this.ResumeLayout(false);



		}

		#endregion



		private void FormAbout_Load(object sender, System.EventArgs e)

		{

			this.lTitle.Text = this.Owner.Text;

		}



		private void OK_Click(object sender, System.EventArgs e)

		{

			DialogResult = DialogResult.OK;

			this.Close();

		}

	}

}
