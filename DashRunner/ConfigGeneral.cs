/*
 * A dialog for four on/off preferences in the Config passed to its constructor: minimize to tray,
 * start with Windows, start minimized and auto-start processing. The constructor copies the four
 * flags into check boxes. OK writes them back and saves the config. Cancel, or the Escape key
 * through CancelButton, closes the form and leaves the config unchanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DashRunner
{
	/// <summary>
	/// Summary description for ConfigGeneral.
	/// </summary>
	public class ConfigGeneral : System.Windows.Forms.Form
	{
        /// <summary>
        /// The settings object being edited; its flags change only through CommitFields.
        /// </summary>
        private Config _config;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.CheckBox chkMinimizeToTray;
        private System.Windows.Forms.CheckBox chkStartWithWindows;
        private System.Windows.Forms.CheckBox chkStartMinimized;
        private System.Windows.Forms.CheckBox chkAutoStartRunning;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The check boxes are filled from the config here; nothing is written until OK.
		/// </summary>
		public ConfigGeneral(Config config)
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Clears the designer's placeholder "Status" text.
            lblStatus.Text = "";
            _config = config;
            PopulateFields();
		}

        /// <summary>
        /// Each check box mirrors one Boolean in the config with the same meaning, so nothing needs
        /// converting either way.
        /// </summary>
        private void PopulateFields()
        {
            chkMinimizeToTray.Checked = _config.minimizeToTray;
            chkStartWithWindows.Checked = _config.startWithWindows;
            chkStartMinimized.Checked = _config.startMinimized;
            chkAutoStartRunning.Checked = _config.autoStartRunning;
        }

        /// <summary>
        /// Cancel skips this, so the config keeps its values. The registry Run entry is not touched
        /// here; SaveConfig writes or removes it from startWithWindows.
        /// </summary>
        private void CommitFields()
        {
            _config.minimizeToTray = chkMinimizeToTray.Checked;
            _config.startWithWindows = chkStartWithWindows.Checked;
            _config.startMinimized = chkStartMinimized.Checked;
            _config.autoStartRunning = chkAutoStartRunning.Checked;
        }

		private void btnOk_Click(object sender, System.EventArgs e)
		{
            CommitFields();
            // SaveConfig runs after CommitFields so the persisted settings include the check box
            // states just copied in.
            _config.SaveConfig();
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Closing without committing drops any check box changes.
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose, not from a finalizer.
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
            this.chkMinimizeToTray = new System.Windows.Forms.CheckBox();
            this.chkStartWithWindows = new System.Windows.Forms.CheckBox();
            this.chkStartMinimized = new System.Windows.Forms.CheckBox();
            this.chkAutoStartRunning = new System.Windows.Forms.CheckBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(187, 128);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(93, 128);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // chkMinimizeToTray
            // 
            this.chkMinimizeToTray.AutoSize = true;
            this.chkMinimizeToTray.Location = new System.Drawing.Point(24, 20);
            this.chkMinimizeToTray.Name = "chkMinimizeToTray";
            this.chkMinimizeToTray.Size = new System.Drawing.Size(133, 17);
            this.chkMinimizeToTray.TabIndex = 0;
            this.chkMinimizeToTray.Text = "Minimize to system tray";
            this.chkMinimizeToTray.UseVisualStyleBackColor = true;
            // 
            // chkStartWithWindows
            // 
            this.chkStartWithWindows.AutoSize = true;
            this.chkStartWithWindows.Location = new System.Drawing.Point(24, 43);
            this.chkStartWithWindows.Name = "chkStartWithWindows";
            this.chkStartWithWindows.Size = new System.Drawing.Size(117, 17);
            this.chkStartWithWindows.TabIndex = 1;
            this.chkStartWithWindows.Text = "Start with Windows";
            this.chkStartWithWindows.UseVisualStyleBackColor = true;
            // 
            // chkStartMinimized
            // 
            this.chkStartMinimized.AutoSize = true;
            this.chkStartMinimized.Location = new System.Drawing.Point(24, 66);
            this.chkStartMinimized.Name = "chkStartMinimized";
            this.chkStartMinimized.Size = new System.Drawing.Size(96, 17);
            this.chkStartMinimized.TabIndex = 2;
            this.chkStartMinimized.Text = "Start minimized";
            this.chkStartMinimized.UseVisualStyleBackColor = true;
            // 
            // chkAutoStartRunning
            // 
            this.chkAutoStartRunning.AutoSize = true;
            this.chkAutoStartRunning.Location = new System.Drawing.Point(24, 89);
            this.chkAutoStartRunning.Name = "chkAutoStartRunning";
            this.chkAutoStartRunning.Size = new System.Drawing.Size(295, 17);
            this.chkAutoStartRunning.TabIndex = 3;
            this.chkAutoStartRunning.Text = "Automatically start processing (after 10 second pause)";
            this.chkAutoStartRunning.UseVisualStyleBackColor = true;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 163);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(355, 22);
            this.statusStrip1.TabIndex = 6;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(39, 17);
            this.lblStatus.Text = "Status";
            // 
            // ConfigGeneral
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(355, 185);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.chkAutoStartRunning);
            this.Controls.Add(this.chkStartMinimized);
            this.Controls.Add(this.chkStartWithWindows);
            this.Controls.Add(this.chkMinimizeToTray);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigGeneral";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "General Settings";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
