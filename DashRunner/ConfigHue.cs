/*
 * Lets the user edit the Hue bridge address and user held in the shared Config, see the bridge's
 * lights, groups and scenes, and switch a light on or off as a test. The constructor copies the
 * saved values into the text boxes, and the Shown event then reads the three lists from the bridge
 * object into the list boxes and the light combo. OK copies the text boxes back and saves the
 * config, and Cancel closes without touching it. Disconnect blanks the saved address and user and
 * saves. The test buttons send their command through the same bridge object, using the light
 * picked in the combo.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DashRunner
{
	/// <summary>
	/// Summary description for ConfigHue.
	/// </summary>
	public class ConfigHue : System.Windows.Forms.Form
	{
        /// <summary>
        /// Config passed in by the caller; OK and Disconnect write into this same object and save
        /// it, so the caller sees their changes.
        /// </summary>
        private Config _config;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnHueDisconnect;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtHueBridgeIp;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtHueUser;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListBox lstLights;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ListBox lstGroups;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ListBox lstScenes;
        private System.Windows.Forms.ComboBox cboLight;
        private System.Windows.Forms.Button btnHueOn;
        private System.Windows.Forms.Button btnHueOff;
		private System.Windows.Forms.GroupBox grpTest;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The lights, groups and scenes are read from the bridge in the Shown event, so the form
		/// appears before the slow queries run.
		/// </summary>
		public ConfigHue(Config config)
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The designer puts the placeholder text Status in the label; it is cleared so the bar
            // starts empty.
            lblStatus.Text = "";
            _config = config;
            PopulateFields();
		}

        private void PopulateFields()
        {
            txtHueBridgeIp.Text = _config.hueBridge.hueBridgeIp;
            txtHueUser.Text = _config.hueBridge.hueUser;
        }

        /// <summary>
        /// Cancel skips this, discarding edits.
        /// </summary>
        private void CommitFields()
        {
            _config.hueBridge.hueBridgeIp = txtHueBridgeIp.Text;
            _config.hueBridge.hueUser = txtHueUser.Text;
        }

        /// <summary>
        /// Reads the lists from the saved bridge and fills the list boxes and the light combo. A
        /// failure stops the reading and is shown in the status label; lists read before it are
        /// still shown.
        /// </summary>
        private void RefreshHueLists()
        {
            // The text boxes are not committed first, so an address typed here but not yet saved
            // with OK is not used for this reading.
            lblStatus.Text = "Reading lights, groups and scenes...";
            // DoEvents lets the status text repaint before the bridge queries block the UI thread.
            Application.DoEvents();
            try
            {
                // The three reads run in this order, so an exception while reading lights leaves
                // groups and scenes unread.
                _config.hueBridge.BuildHueItemLists("lights");
                _config.hueBridge.BuildHueItemLists("groups");
                _config.hueBridge.BuildHueItemLists("scenes");
                lblStatus.Text = "";
            }
            catch (Exception ex)
            {
                lblStatus.Text = string.Format("Error reading from Hue bridge: {0}", ex.Message);
            }

            // Each box is cleared before it is refilled, so calling this again does not show items
            // twice; the boxes show each HueItem by its name member.
            lstLights.Items.Clear();
            cboLight.Items.Clear();
            foreach (HueItem hi in _config.hueBridge.lights)
            {
                lstLights.Items.Add(hi);
                cboLight.Items.Add(hi);
            }
            lstGroups.Items.Clear();
            foreach (HueItem hi in _config.hueBridge.groups)
            {
                lstGroups.Items.Add(hi);
            }
            lstScenes.Items.Clear();
            foreach (HueItem hi in _config.hueBridge.scenes)
            {
                lstScenes.Items.Add(hi);
            }
            // Preselects the first light so the test buttons work without a pick; with no lights
            // the combo stays empty and SetLightState sends nothing.
            if (cboLight.Items.Count > 0)
            {
                cboLight.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Sends On or Off to the light chosen in the combo; with no light chosen nothing is sent.
        /// </summary>
        private void SetLightState(string hueState)
        {
            HueItem hi = cboLight.SelectedItem as HueItem;
            if (hi == null)
                return;
            // Clears any earlier error so a stale message is not left after a successful send.
            lblStatus.Text = "";
            try
            {
                // The command is a DashAction of type Light carrying the chosen item's id and the
                // On or Off text from the buttons.
                _config.hueBridge.HueCommand(new DashAction { hueType = "Light", hueItemId = hi.id, hueState = hueState });
            }
            catch (Exception ex)
            {
                lblStatus.Text = string.Format("Error sending to Hue bridge: {0}", ex.Message);
            }
        }

		private void btnOk_Click(object sender, System.EventArgs e)
		{
            // Commit comes before SaveConfig so the save sees the edited values.
            CommitFields();
            _config.SaveConfig();
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Esc also lands here, since this button is the form's CancelButton; nothing is
			// committed.
			this.Close();
		}

        private void btnHueOn_Click(object sender, System.EventArgs e)
        {
            SetLightState("On");
        }

        private void btnHueOff_Click(object sender, System.EventArgs e)
        {
            SetLightState("Off");
        }

        private void btnHueDisconnect_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show("Disconnect DashRunner from Hue bridge?", "Disconnect Hue Bridge", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                return;
            }
            // Clearing the saved values ignores the text boxes, so the bridge is dropped even if
            // an address is typed.
            _config.hueBridge.hueUser = "";
            _config.hueBridge.hueBridgeIp = "";
            // Saved at once, without going through OK, so the cleared values are kept even if the
            // caller does nothing more.
            _config.SaveConfig();
            this.Close();
        }

        private void ConfigHue_Shown(object sender, System.EventArgs e)
        {
            RefreshHueLists();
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
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnHueDisconnect = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtHueBridgeIp = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtHueUser = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lstLights = new System.Windows.Forms.ListBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lstGroups = new System.Windows.Forms.ListBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lstScenes = new System.Windows.Forms.ListBox();
            this.cboLight = new System.Windows.Forms.ComboBox();
            this.btnHueOn = new System.Windows.Forms.Button();
            this.btnHueOff = new System.Windows.Forms.Button();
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
            this.btnCancel.Location = new System.Drawing.Point(237, 290);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(143, 290);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 12;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnHueDisconnect
            // 
            this.btnHueDisconnect.Location = new System.Drawing.Point(318, 216);
            this.btnHueDisconnect.Name = "btnHueDisconnect";
            this.btnHueDisconnect.Size = new System.Drawing.Size(96, 34);
            this.btnHueDisconnect.TabIndex = 11;
            this.btnHueDisconnect.Text = "Disconnect Hue Bridge";
            this.btnHueDisconnect.UseVisualStyleBackColor = true;
            this.btnHueDisconnect.Click += new System.EventHandler(this.btnHueDisconnect_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(117, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Hue Bridge IP Address";
            // 
            // txtHueBridgeIp
            // 
            this.txtHueBridgeIp.Location = new System.Drawing.Point(26, 30);
            this.txtHueBridgeIp.Name = "txtHueBridgeIp";
            this.txtHueBridgeIp.Size = new System.Drawing.Size(120, 20);
            this.txtHueBridgeIp.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(149, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Hue User";
            // 
            // txtHueUser
            // 
            this.txtHueUser.Location = new System.Drawing.Point(152, 30);
            this.txtHueUser.Name = "txtHueUser";
            this.txtHueUser.Size = new System.Drawing.Size(262, 20);
            this.txtHueUser.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Lights";
            // 
            // lstLights
            // 
            this.lstLights.DisplayMember = "name";
            this.lstLights.FormattingEnabled = true;
            this.lstLights.Location = new System.Drawing.Point(26, 76);
            this.lstLights.Name = "lstLights";
            this.lstLights.Size = new System.Drawing.Size(125, 121);
            this.lstLights.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(154, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Groups";
            // 
            // lstGroups
            // 
            this.lstGroups.DisplayMember = "name";
            this.lstGroups.FormattingEnabled = true;
            this.lstGroups.Location = new System.Drawing.Point(157, 76);
            this.lstGroups.Name = "lstGroups";
            this.lstGroups.Size = new System.Drawing.Size(125, 121);
            this.lstGroups.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(286, 60);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(43, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Scenes";
            // 
            // lstScenes
            // 
            this.lstScenes.DisplayMember = "name";
            this.lstScenes.FormattingEnabled = true;
            this.lstScenes.Location = new System.Drawing.Point(289, 76);
            this.lstScenes.Name = "lstScenes";
            this.lstScenes.Size = new System.Drawing.Size(125, 121);
            this.lstScenes.TabIndex = 9;
            // 
            // cboLight
            // 
            this.cboLight.DisplayMember = "name";
            this.cboLight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLight.FormattingEnabled = true;
            this.cboLight.Location = new System.Drawing.Point(9, 20);
            this.cboLight.Name = "cboLight";
            this.cboLight.Size = new System.Drawing.Size(121, 21);
            this.cboLight.TabIndex = 0;
            // 
            // btnHueOn
            // 
            this.btnHueOn.Location = new System.Drawing.Point(136, 19);
            this.btnHueOn.Name = "btnHueOn";
            this.btnHueOn.Size = new System.Drawing.Size(72, 23);
            this.btnHueOn.TabIndex = 1;
            this.btnHueOn.Text = "Turn On";
            this.btnHueOn.UseVisualStyleBackColor = true;
            this.btnHueOn.Click += new System.EventHandler(this.btnHueOn_Click);
            // 
            // btnHueOff
            // 
            this.btnHueOff.Location = new System.Drawing.Point(214, 19);
            this.btnHueOff.Name = "btnHueOff";
            this.btnHueOff.Size = new System.Drawing.Size(72, 23);
            this.btnHueOff.TabIndex = 2;
            this.btnHueOff.Text = "Turn Off";
            this.btnHueOff.UseVisualStyleBackColor = true;
            this.btnHueOff.Click += new System.EventHandler(this.btnHueOff_Click);
            // 
            // grpTest
            // 
            this.grpTest.Controls.Add(this.cboLight);
            this.grpTest.Controls.Add(this.btnHueOn);
            this.grpTest.Controls.Add(this.btnHueOff);
            this.grpTest.Location = new System.Drawing.Point(26, 208);
            this.grpTest.Name = "grpTest";
            this.grpTest.Size = new System.Drawing.Size(295, 54);
            this.grpTest.TabIndex = 10;
            this.grpTest.TabStop = false;
            this.grpTest.Text = "Test";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 325);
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
            // ConfigHue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(447, 347);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.grpTest);
            this.Controls.Add(this.btnHueDisconnect);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtHueBridgeIp);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtHueUser);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lstLights);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lstGroups);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lstScenes);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigHue";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Hue Configuration";
            this.Shown += new System.EventHandler(this.ConfigHue_Shown);
            this.grpTest.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
