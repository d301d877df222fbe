/*
 * Shows the live state of the Nest thermostat held in the shared Config and lets the user test
 * away mode or disconnect the account. The form fills its fields in RefreshNestFields when it is
 * first shown, and the action buttons stay disabled until that first refresh ends. Each away
 * button writes the new state through the config's thermostat object and then refreshes the
 * display. Disconnect swaps in a new thermostat object and saves the config straight away.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DashRunner
{
	/// <summary>
	/// Summary description for ConfigNest.
	/// </summary>
	public class ConfigNest : System.Windows.Forms.Form
	{
        /// <summary>
        /// Shared settings object passed in by the caller; the handlers read and replace its
        /// nestThermostat in place, so the caller sees any change.
        /// </summary>
        private Config _config;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.TextBox txtNestHVACMode;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.TextBox txtHumidity;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.TextBox txtAmbientTemp;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.TextBox txtNestTargetTemp;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.TextBox txtNestThermoStatus;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.TextBox txtNestThermoName;
		private System.Windows.Forms.Button btnNestAwayOn;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Button btnNestAwayOff;
		private System.Windows.Forms.Button btnNestDisconnect;
		private System.Windows.Forms.GroupBox grpTest;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ConfigNest(Config config)
		{
			_config = config;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();			
		}

        private void btnNestDisconnect_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show("Disconnect DashRunner from your Nest account?", "Disconnect Nest", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                return;
            }
            lblStatus.Text = "Disconnecting Nest...";
            // Pumps pending messages so the status text paints before the blocking calls that
            // follow.
            Application.DoEvents();
            // The link is dropped by replacing the thermostat with a new instance, not by clearing
            // its fields, and the change is saved before the form closes.
            _config.nestThermostat = new NestThermostat();
            _config.SaveConfig();
            this.Close();
        }

        /// <summary>
        /// Queries the thermostat, then copies its values into the read-only boxes; a non-empty
        /// authState picks the full display, otherwise the detail boxes are blanked while the name
        /// is still shown.
        /// </summary>
        private void RefreshNestFields()
        {
            lblStatus.Text = "Gathering Nest info...";
            Application.DoEvents();
            _config.nestThermostat.GetStatus();
            txtNestThermoName.Text = _config.nestThermostat.name;
            if (_config.nestThermostat.authState.Length > 0)
            {
                txtNestThermoStatus.Text = _config.nestThermostat.away == "away" ? "Away Mode On" : "Away Mode Off";
                txtAmbientTemp.Text = string.Format("{0} °", _config.nestThermostat.ambientTemperature);
                // In heat-cool mode there are two setpoints: with a low of 68 and a high of 75 the
                // box reads "Heat: 68° / Cool: 75°"; other modes show the single
                // targetTemperature.
                if (_config.nestThermostat.hvac_mode == "heat-cool")
                {
                    txtNestTargetTemp.Text = string.Format("Heat: {0}° / Cool: {1}°", _config.nestThermostat.target_temperature_low_f, _config.nestThermostat.target_temperature_high_f);
                }
                else
                {
                    txtNestTargetTemp.Text = string.Format("{0}°", _config.nestThermostat.targetTemperature);
                }
                txtNestHVACMode.Text = _config.nestThermostat.hvac_mode;
                txtHumidity.Text = string.Format("{0} %", _config.nestThermostat.humidity);
            }
            else
            {
                txtNestThermoStatus.Text = "";
                txtNestTargetTemp.Text = "";
                txtAmbientTemp.Text = "";
                txtHumidity.Text = "";
            }
            lblStatus.Text = "";
            // The designer creates these buttons disabled, so this is what first makes them usable
            // after the Shown refresh.
            btnNestAwayOff.Enabled = true;
            btnNestAwayOn.Enabled = true;
            btnNestDisconnect.Enabled = true;
            btnOk.Enabled = true;
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void btnNestAwayOn_Click(object sender, System.EventArgs e)
        {
            // Without an access token nothing is sent and the display is left as it is.
            if (_config.nestThermostat.accessToken.Length == 0)
                return;
            lblStatus.Text = "Setting Away On...";
            Application.DoEvents();
            // Status is read before the away change, and RefreshNestFields reads it again
            // afterward, so the boxes show the state that follows the change.
            _config.nestThermostat.GetStatus();
            _config.nestThermostat.SetAwayState(true);
            RefreshNestFields();
        }

		private void btnNestAwayOff_Click(object sender, System.EventArgs e)
		{
			// Same guard and sequence as the away-on handler, sending false instead.
			if (_config.nestThermostat.accessToken.Length == 0)
				return;
            lblStatus.Text = "Setting Away Off...";
            Application.DoEvents();
            _config.nestThermostat.GetStatus();
            _config.nestThermostat.SetAwayState(false);
            RefreshNestFields();
		}

        /// <summary>
        /// Raised once the form is first displayed, so the window is visible while the status query
        /// runs.
        /// </summary>
        private void ConfigNest_Shown(object sender, System.EventArgs e)
        {
            RefreshNestFields();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigNest));
            this.btnOk = new System.Windows.Forms.Button();
            this.txtNestHVACMode = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.txtHumidity = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.txtAmbientTemp = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.txtNestTargetTemp = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.txtNestThermoStatus = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.txtNestThermoName = new System.Windows.Forms.TextBox();
            this.btnNestAwayOn = new System.Windows.Forms.Button();
            this.label28 = new System.Windows.Forms.Label();
            this.btnNestAwayOff = new System.Windows.Forms.Button();
            this.btnNestDisconnect = new System.Windows.Forms.Button();
            this.grpTest = new System.Windows.Forms.GroupBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.grpTest.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(141, 211);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // txtNestHVACMode
            // 
            this.txtNestHVACMode.Enabled = false;
            this.txtNestHVACMode.Location = new System.Drawing.Point(175, 93);
            this.txtNestHVACMode.Name = "txtNestHVACMode";
            this.txtNestHVACMode.ReadOnly = true;
            this.txtNestHVACMode.Size = new System.Drawing.Size(83, 20);
            this.txtNestHVACMode.TabIndex = 45;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(172, 77);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(66, 13);
            this.label39.TabIndex = 46;
            this.label39.Text = "HVAC Mode";
            // 
            // txtHumidity
            // 
            this.txtHumidity.Enabled = false;
            this.txtHumidity.Location = new System.Drawing.Point(122, 93);
            this.txtHumidity.Name = "txtHumidity";
            this.txtHumidity.ReadOnly = true;
            this.txtHumidity.Size = new System.Drawing.Size(43, 20);
            this.txtHumidity.TabIndex = 43;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(118, 77);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(47, 13);
            this.label31.TabIndex = 44;
            this.label31.Text = "Humidity";
            // 
            // txtAmbientTemp
            // 
            this.txtAmbientTemp.Enabled = false;
            this.txtAmbientTemp.Location = new System.Drawing.Point(18, 93);
            this.txtAmbientTemp.Name = "txtAmbientTemp";
            this.txtAmbientTemp.ReadOnly = true;
            this.txtAmbientTemp.Size = new System.Drawing.Size(38, 20);
            this.txtAmbientTemp.TabIndex = 41;
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(15, 63);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(50, 27);
            this.label25.TabIndex = 42;
            this.label25.Text = "Ambient Temp";
            // 
            // txtNestTargetTemp
            // 
            this.txtNestTargetTemp.Enabled = false;
            this.txtNestTargetTemp.Location = new System.Drawing.Point(71, 93);
            this.txtNestTargetTemp.Name = "txtNestTargetTemp";
            this.txtNestTargetTemp.ReadOnly = true;
            this.txtNestTargetTemp.Size = new System.Drawing.Size(45, 20);
            this.txtNestTargetTemp.TabIndex = 38;
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(68, 63);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(48, 27);
            this.label30.TabIndex = 39;
            this.label30.Text = "Target Temp";
            // 
            // txtNestThermoStatus
            // 
            this.txtNestThermoStatus.Enabled = false;
            this.txtNestThermoStatus.Location = new System.Drawing.Point(175, 30);
            this.txtNestThermoStatus.Name = "txtNestThermoStatus";
            this.txtNestThermoStatus.ReadOnly = true;
            this.txtNestThermoStatus.Size = new System.Drawing.Size(114, 20);
            this.txtNestThermoStatus.TabIndex = 36;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(172, 14);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(37, 13);
            this.label29.TabIndex = 37;
            this.label29.Text = "Status";
            // 
            // txtNestThermoName
            // 
            this.txtNestThermoName.Enabled = false;
            this.txtNestThermoName.Location = new System.Drawing.Point(18, 30);
            this.txtNestThermoName.Name = "txtNestThermoName";
            this.txtNestThermoName.ReadOnly = true;
            this.txtNestThermoName.Size = new System.Drawing.Size(146, 20);
            this.txtNestThermoName.TabIndex = 34;
            // 
            // btnNestAwayOn
            // 
            this.btnNestAwayOn.Enabled = false;
            this.btnNestAwayOn.Location = new System.Drawing.Point(11, 19);
            this.btnNestAwayOn.Name = "btnNestAwayOn";
            this.btnNestAwayOn.Size = new System.Drawing.Size(87, 29);
            this.btnNestAwayOn.TabIndex = 32;
            this.btnNestAwayOn.Text = "Set as Away";
            this.btnNestAwayOn.UseVisualStyleBackColor = true;
            this.btnNestAwayOn.Click += new System.EventHandler(this.btnNestAwayOn_Click);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(15, 14);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(35, 13);
            this.label28.TabIndex = 35;
            this.label28.Text = "Name";
            // 
            // btnNestAwayOff
            // 
            this.btnNestAwayOff.Enabled = false;
            this.btnNestAwayOff.Location = new System.Drawing.Point(103, 19);
            this.btnNestAwayOff.Name = "btnNestAwayOff";
            this.btnNestAwayOff.Size = new System.Drawing.Size(87, 29);
            this.btnNestAwayOff.TabIndex = 33;
            this.btnNestAwayOff.Text = "Set as Home";
            this.btnNestAwayOff.UseVisualStyleBackColor = true;
            this.btnNestAwayOff.Click += new System.EventHandler(this.btnNestAwayOff_Click);
            // 
            // btnNestDisconnect
            // 
            this.btnNestDisconnect.Enabled = false;
            this.btnNestDisconnect.Location = new System.Drawing.Point(232, 150);
            this.btnNestDisconnect.Name = "btnNestDisconnect";
            this.btnNestDisconnect.Size = new System.Drawing.Size(96, 34);
            this.btnNestDisconnect.TabIndex = 47;
            this.btnNestDisconnect.Text = "Disconnect Nest Thermostat";
            this.btnNestDisconnect.UseVisualStyleBackColor = true;
            this.btnNestDisconnect.Click += new System.EventHandler(this.btnNestDisconnect_Click);
            // 
            // grpTest
            // 
            this.grpTest.Controls.Add(this.btnNestAwayOn);
            this.grpTest.Controls.Add(this.btnNestAwayOff);
            this.grpTest.Location = new System.Drawing.Point(18, 136);
            this.grpTest.Name = "grpTest";
            this.grpTest.Size = new System.Drawing.Size(198, 60);
            this.grpTest.TabIndex = 48;
            this.grpTest.TabStop = false;
            this.grpTest.Text = "Test";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 247);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(347, 22);
            this.statusStrip1.TabIndex = 49;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(39, 17);
            this.lblStatus.Text = "Status";
            // 
            // ConfigNest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(347, 269);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.grpTest);
            this.Controls.Add(this.btnNestDisconnect);
            this.Controls.Add(this.txtNestHVACMode);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.txtHumidity);
            this.Controls.Add(this.label31);
            this.Controls.Add(this.txtAmbientTemp);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.txtNestTargetTemp);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.txtNestThermoStatus);
            this.Controls.Add(this.label29);
            this.Controls.Add(this.txtNestThermoName);
            this.Controls.Add(this.label28);
            this.Controls.Add(this.btnOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigNest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Nest Configuration";
            this.Shown += new System.EventHandler(this.ConfigNest_Shown);
            this.grpTest.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
