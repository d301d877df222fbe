/*
 * Edits and tests the IP address of the WeMo switch stored in the shared Config. The address box
 * is the working value: status lookups and the On, Off and Toggle tests each build a temporary
 * WeMoSwitch from it, so an unsaved address can be tried. Only OK copies the box into the config
 * and saves; Cancel closes with the config untouched. Disconnect clears the saved address and
 * saves right away.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DashRunner
{
	/// <summary>
	/// Summary description for ConfigWeMo.
	/// </summary>
	public class ConfigWeMo : System.Windows.Forms.Form
	{
        private Config _config;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnWemoDisconnect;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox txtWeMoName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtWeMoModel;
        private System.Windows.Forms.Button btnWemoToggle;
        private System.Windows.Forms.Button btnWemoOff;
        private System.Windows.Forms.Button btnWemoOn;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox txtWemoIp;
		private System.Windows.Forms.GroupBox grpTest;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first, because lblStatus and the text boxes are null until
		/// it creates them.
		/// </summary>
		public ConfigWeMo(Config config)
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            lblStatus.Text = "";
            _config = config;
            PopulateFields();
		}

        private void PopulateFields()
        {
            txtWemoIp.Text = _config.wemoSwitch.ipAddress;
            // Runs from the constructor, so the switch is queried before the form is shown.
            GetWeMoStatus();
        }

        private void GetWeMoStatus()
        {
            // With no address there is nothing to query, and the model and name boxes keep their
            // current text.
            if (txtWemoIp.Text.Length == 0) return;
            // A temporary switch is used so that querying a typed but unsaved address leaves the
            // config's switch alone.
            WeMoSwitch wemoSwitch = new WeMoSwitch();
            wemoSwitch.ipAddress = txtWemoIp.Text;
            try
            {
                wemoSwitch.GetStatus();
            }
            catch (Exception ex)
            {
                // After the error message the method carries on and copies whatever model and name
                // the object holds into the boxes.
                MessageBox.Show(string.Format("Error connecting to WeMo: {0}", ex.Message));
            }
            txtWeMoModel.Text = wemoSwitch.modelDescription;
            txtWeMoName.Text = wemoSwitch.name;
        }

        private void CommitFields()
        {
            // Only the address is stored; model and name are display values filled from each
            // query.
            _config.wemoSwitch.ipAddress = txtWemoIp.Text;
        }

		private void btnOk_Click(object sender, System.EventArgs e)
		{
            CommitFields();
            _config.SaveConfig();
			this.Close();
		}

		/// <summary>
		/// Closes without CommitFields, so an address typed since opening is discarded.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

        private void btnWemoOn_Click(object sender, System.EventArgs e)
        {
            WeMoSwitch wemoSwitch = new WeMoSwitch();
            wemoSwitch.ipAddress = txtWemoIp.Text;
            // "1" turns the switch on and "0" turns it off, sent to the address now in the box
            // rather than the saved one.
            wemoSwitch.SetState("1");
        }

        private void btnWemoOff_Click(object sender, System.EventArgs e)
        {
            WeMoSwitch wemoSwitch = new WeMoSwitch();
            wemoSwitch.ipAddress = txtWemoIp.Text;
            wemoSwitch.SetState("0");
        }

        private void btnWemoToggle_Click(object sender, System.EventArgs e)
        {
            WeMoSwitch wemoSwitch = new WeMoSwitch();
            wemoSwitch.ipAddress = txtWemoIp.Text;
            // The new state comes from the switch's own binaryState: "0" sends "1", and any other
            // value sends "0".
            wemoSwitch.GetStatus();
            wemoSwitch.ToggleState();
        }

        /// <summary>
        /// Re-queries whenever focus leaves the address box, so the model and name follow the typed
        /// address.
        /// </summary>
        private void txtWemoIp_Leave(object sender, System.EventArgs e)
        {
            GetWeMoStatus();
        }

        private void btnWemoDisconnect_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show("Disconnect DashRunner from Wemo switch?", "Disconnect WeMo Switch", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                return;
            }
            // Clears the saved address directly and saves, leaving the text box as it is; any
            // later OK would not happen since the form closes here.
            _config.wemoSwitch.ipAddress = "";
            _config.SaveConfig();
            this.Close();
            
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigWeMo));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnWemoDisconnect = new System.Windows.Forms.Button();
            this.label26 = new System.Windows.Forms.Label();
            this.txtWeMoName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtWeMoModel = new System.Windows.Forms.TextBox();
            this.btnWemoToggle = new System.Windows.Forms.Button();
            this.btnWemoOff = new System.Windows.Forms.Button();
            this.btnWemoOn = new System.Windows.Forms.Button();
            this.label23 = new System.Windows.Forms.Label();
            this.txtWemoIp = new System.Windows.Forms.TextBox();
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
            this.btnCancel.Location = new System.Drawing.Point(237, 142);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(143, 142);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnWemoDisconnect
            // 
            this.btnWemoDisconnect.Location = new System.Drawing.Point(303, 79);
            this.btnWemoDisconnect.Name = "btnWemoDisconnect";
            this.btnWemoDisconnect.Size = new System.Drawing.Size(96, 34);
            this.btnWemoDisconnect.TabIndex = 34;
            this.btnWemoDisconnect.Text = "Disconnect Wemo Switch";
            this.btnWemoDisconnect.UseVisualStyleBackColor = true;
            this.btnWemoDisconnect.Click += new System.EventHandler(this.btnWemoDisconnect_Click);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(301, 24);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(35, 13);
            this.label26.TabIndex = 31;
            this.label26.Text = "Name";
            // 
            // txtWeMoName
            // 
            this.txtWeMoName.Location = new System.Drawing.Point(303, 40);
            this.txtWeMoName.Name = "txtWeMoName";
            this.txtWeMoName.ReadOnly = true;
            this.txtWeMoName.Size = new System.Drawing.Size(96, 20);
            this.txtWeMoName.TabIndex = 30;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(162, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(36, 13);
            this.label7.TabIndex = 29;
            this.label7.Text = "Model";
            // 
            // txtWeMoModel
            // 
            this.txtWeMoModel.Location = new System.Drawing.Point(164, 40);
            this.txtWeMoModel.Name = "txtWeMoModel";
            this.txtWeMoModel.ReadOnly = true;
            this.txtWeMoModel.Size = new System.Drawing.Size(133, 20);
            this.txtWeMoModel.TabIndex = 28;
            // 
            // btnWemoToggle
            // 
            this.btnWemoToggle.Location = new System.Drawing.Point(186, 19);
            this.btnWemoToggle.Name = "btnWemoToggle";
            this.btnWemoToggle.Size = new System.Drawing.Size(72, 23);
            this.btnWemoToggle.TabIndex = 27;
            this.btnWemoToggle.Text = "Toggle";
            this.btnWemoToggle.UseVisualStyleBackColor = true;
            this.btnWemoToggle.Click += new System.EventHandler(this.btnWemoToggle_Click);
            // 
            // btnWemoOff
            // 
            this.btnWemoOff.Location = new System.Drawing.Point(99, 19);
            this.btnWemoOff.Name = "btnWemoOff";
            this.btnWemoOff.Size = new System.Drawing.Size(72, 23);
            this.btnWemoOff.TabIndex = 26;
            this.btnWemoOff.Text = "Turn Off";
            this.btnWemoOff.UseVisualStyleBackColor = true;
            this.btnWemoOff.Click += new System.EventHandler(this.btnWemoOff_Click);
            // 
            // btnWemoOn
            // 
            this.btnWemoOn.Location = new System.Drawing.Point(9, 19);
            this.btnWemoOn.Name = "btnWemoOn";
            this.btnWemoOn.Size = new System.Drawing.Size(72, 23);
            this.btnWemoOn.TabIndex = 25;
            this.btnWemoOn.Text = "Turn On";
            this.btnWemoOn.UseVisualStyleBackColor = true;
            this.btnWemoOn.Click += new System.EventHandler(this.btnWemoOn_Click);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(23, 24);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(128, 13);
            this.label23.TabIndex = 24;
            this.label23.Text = "WeMo Switch IP Address";
            // 
            // txtWemoIp
            // 
            this.txtWemoIp.Location = new System.Drawing.Point(26, 40);
            this.txtWemoIp.Name = "txtWemoIp";
            this.txtWemoIp.Size = new System.Drawing.Size(108, 20);
            this.txtWemoIp.TabIndex = 23;
            this.txtWemoIp.Leave += new System.EventHandler(this.txtWemoIp_Leave);
            // 
            // grpTest
            // 
            this.grpTest.Controls.Add(this.btnWemoOn);
            this.grpTest.Controls.Add(this.btnWemoOff);
            this.grpTest.Controls.Add(this.btnWemoToggle);
            this.grpTest.Location = new System.Drawing.Point(26, 66);
            this.grpTest.Name = "grpTest";
            this.grpTest.Size = new System.Drawing.Size(271, 54);
            this.grpTest.TabIndex = 35;
            this.grpTest.TabStop = false;
            this.grpTest.Text = "Test";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 168);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(447, 22);
            this.statusStrip1.TabIndex = 50;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(39, 17);
            this.lblStatus.Text = "Status";
            // 
            // ConfigWeMo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(447, 190);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.grpTest);
            this.Controls.Add(this.btnWemoDisconnect);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.txtWeMoName);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtWeMoModel);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.txtWemoIp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigWeMo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ConfigWeMo";
            this.grpTest.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
