/*
 * A dialog for the Blue Iris connection settings held in the Config passed to its constructor. The
 * constructor copies the address, user name and password into the text boxes. OK copies them back
 * and calls SaveConfig before closing. Cancel, which the Escape key also triggers through
 * CancelButton, closes without writing anything. The Log In button tries the typed values against
 * a separate BlueIris object, shows the result in the read-only info box and reports progress or
 * errors in the status strip.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace DashRunner
{
	/// <summary>
	/// Summary description for ConfigBlueIris.
	/// </summary>
	public class ConfigBlueIris : System.Windows.Forms.Form
	{
        /// <summary>
        /// The settings object being edited; the form writes to it only when OK is clicked.
        /// </summary>
        private Config _config;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtBiIpAndPort;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtBiUserName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtBiPassword;
        private System.Windows.Forms.Button btnBiTest;
        private System.Windows.Forms.TextBox txtBiInfo;
		private System.Windows.Forms.GroupBox grpTest;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ConfigBlueIris(Config config)
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Clears the designer's placeholder "Status" text so the strip starts blank.
            lblStatus.Text = "";
            _config = config;
            // Runs after InitializeComponent, so the text boxes exist, and after _config is set,
            // since it reads from it.
            PopulateFields();
		}

        /// <summary>
        /// The password is stored Base64 encoded, so it is decoded for the text box.
        /// </summary>
        private void PopulateFields()
        {
            txtBiIpAndPort.Text = _config.blueIris.ipAndPort;
            txtBiUserName.Text = _config.blueIris.userName;
            txtBiPassword.Text = SysProc.DecodeFrom64(_config.blueIris.password);
        }

        /// <summary>
        /// The password is encoded back to Base64, which is what BlueIris.Login expects.
        /// </summary>
        private void CommitFields()
        {
            _config.blueIris.ipAndPort = txtBiIpAndPort.Text;
            _config.blueIris.userName = txtBiUserName.Text;
            _config.blueIris.password = SysProc.EncodeTo64(txtBiPassword.Text);
        }

		private void btnOk_Click(object sender, System.EventArgs e)
		{
            // Committing before SaveConfig makes the saved settings include the edits typed into
            // the form.
            CommitFields();
            _config.SaveConfig();
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// No commit happens here, so the config keeps the values it had when the form opened,
			// even after a successful test login.
			this.Close();
		}

        /// <summary>
        /// Logs in with a temporary BlueIris built from the typed fields, so the saved config is
        /// left alone, then lists the system name, version and profiles.
        /// </summary>
        private void btnBiTest_Click(object sender, System.EventArgs e)
        {
            BlueIris blueIris = new BlueIris();
            blueIris.ipAndPort = txtBiIpAndPort.Text;
            blueIris.userName = txtBiUserName.Text;
            blueIris.password = SysProc.EncodeTo64(txtBiPassword.Text);

            // Clears any earlier test output so a failed attempt doesn't leave stale details on
            // screen.
            txtBiInfo.Text = "";
            lblStatus.Text = "Logging in to Blue Iris...";
            // DoEvents lets the status label repaint before the login blocks the UI thread.
            Application.DoEvents();

            bool loggedIn;
            try
            {
                loggedIn = blueIris.Login();
            }
            catch (Exception ex)
            {
                // Login turns only the first exchange's failures into false; the second exchange
                // can still throw.
                lblStatus.Text = string.Format("Login failed. {0}", ex.Message);
                return;
            }

            // A false result leaves the info box empty and puts the reason only in the status
            // strip.
            if (!loggedIn)
            {
                lblStatus.Text = "Login failed.";
                return;
            }

            StringBuilder info = new StringBuilder();
            info.AppendLine(string.Format("System Name: {0}", blueIris.systemName));
            info.AppendLine(string.Format("Version: {0}", blueIris.version));
            info.AppendLine("Profiles:");
            // Each profile goes on its own line, indented four spaces; profiles "Home" and "Away"
            // give "    Home" and "    Away" under the "Profiles:" header.
            foreach (string profile in blueIris.profiles)
            {
                info.AppendLine(string.Format("    {0}", profile));
            }
            txtBiInfo.Text = info.ToString();
            // On success the status text is cleared, so the info box alone shows the result.
            lblStatus.Text = "";
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// True means Dispose() was called directly and the managed components can be released;
			// false means a finalizer is running, so only the base class cleans up.
			if(disposing)
			{
				if (components != null) 
				{
                    components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBiIpAndPort = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtBiUserName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtBiPassword = new System.Windows.Forms.TextBox();
            this.btnBiTest = new System.Windows.Forms.Button();
            this.txtBiInfo = new System.Windows.Forms.TextBox();
            this.grpTest = new System.Windows.Forms.GroupBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.grpTest.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(227, 250);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(133, 250);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "IP Address:Port";
            // 
            // txtBiIpAndPort
            // 
            this.txtBiIpAndPort.Location = new System.Drawing.Point(26, 30);
            this.txtBiIpAndPort.Name = "txtBiIpAndPort";
            this.txtBiIpAndPort.Size = new System.Drawing.Size(130, 20);
            this.txtBiIpAndPort.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(159, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "User Name";
            // 
            // txtBiUserName
            // 
            this.txtBiUserName.Location = new System.Drawing.Point(162, 30);
            this.txtBiUserName.Name = "txtBiUserName";
            this.txtBiUserName.Size = new System.Drawing.Size(120, 20);
            this.txtBiUserName.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(285, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Password";
            // 
            // txtBiPassword
            // 
            this.txtBiPassword.Location = new System.Drawing.Point(288, 30);
            this.txtBiPassword.Name = "txtBiPassword";
            this.txtBiPassword.PasswordChar = '*';
            this.txtBiPassword.Size = new System.Drawing.Size(120, 20);
            this.txtBiPassword.TabIndex = 5;
            // 
            // btnBiTest
            // 
            this.btnBiTest.Location = new System.Drawing.Point(9, 19);
            this.btnBiTest.Name = "btnBiTest";
            this.btnBiTest.Size = new System.Drawing.Size(72, 23);
            this.btnBiTest.TabIndex = 0;
            this.btnBiTest.Text = "Log In";
            this.btnBiTest.UseVisualStyleBackColor = true;
            this.btnBiTest.Click += new System.EventHandler(this.btnBiTest_Click);
            // 
            // txtBiInfo
            // 
            this.txtBiInfo.Location = new System.Drawing.Point(9, 48);
            this.txtBiInfo.Multiline = true;
            this.txtBiInfo.Name = "txtBiInfo";
            this.txtBiInfo.ReadOnly = true;
            this.txtBiInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtBiInfo.Size = new System.Drawing.Size(364, 110);
            this.txtBiInfo.TabIndex = 1;
            // 
            // grpTest
            // 
            this.grpTest.Controls.Add(this.btnBiTest);
            this.grpTest.Controls.Add(this.txtBiInfo);
            this.grpTest.Location = new System.Drawing.Point(26, 66);
            this.grpTest.Name = "grpTest";
            this.grpTest.Size = new System.Drawing.Size(382, 168);
            this.grpTest.TabIndex = 6;
            this.grpTest.TabStop = false;
            this.grpTest.Text = "Test";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 285);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(435, 22);
            this.statusStrip1.TabIndex = 50;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(39, 17);
            this.lblStatus.Text = "Status";
            // 
            // ConfigBlueIris
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(435, 307);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.grpTest);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtBiIpAndPort);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtBiUserName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtBiPassword);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigBlueIris";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Blue Iris Configuration";
            this.grpTest.ResumeLayout(false);
            this.grpTest.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
