/*
 * Lets the user edit the IFTTT Maker key stored in the shared Config and try it by sending a test
 * trigger. The constructor shows the saved key; OK writes the text box back into the config and
 * saves it, while Cancel closes without changes. The Test group builds a separate
 * IFTTTMakerChannel from whatever key is typed, triggers the typed event with three values, and
 * shows the channel's last response.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DashRunner
{
	/// <summary>
	/// Summary description for ConfigIFTTT.
	/// </summary>
	public class ConfigIFTTT : System.Windows.Forms.Form
	{
        /// <summary>
        /// Config passed in by the caller; only OK writes to it, and then saves it.
        /// </summary>
        private Config _config;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtMakerKey;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtEvent;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtValue1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtValue2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtValue3;
        private System.Windows.Forms.Button btnTrigger;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtResponse;
		private System.Windows.Forms.GroupBox grpTest;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ConfigIFTTT(Config config)
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Clears the designer's placeholder Status text so the bar starts empty.
            lblStatus.Text = "";
            _config = config;
            PopulateFields();
		}

        private void PopulateFields()
        {
            txtMakerKey.Text = _config.iftttMakerChannel.iftttMakerKey;
        }

        /// <summary>
        /// Only the Maker key is persisted; the test event and values are not saved.
        /// </summary>
        private void CommitFields()
        {
            _config.iftttMakerChannel.iftttMakerKey = txtMakerKey.Text;
        }

		private void btnOk_Click(object sender, System.EventArgs e)
		{
            // Commit before SaveConfig so the save includes the typed key.
            CommitFields();
            _config.SaveConfig();
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Also reached by Esc, since this is the form's CancelButton; the typed key is
			// dropped.
			this.Close();
		}

        /// <summary>
        /// A temporary channel holding the typed key is used, so a key can be tried without
        /// changing the saved config. With an empty key the channel itself answers
        /// "ERROR: Missing Maker Key" without sending anything.
        /// </summary>
        private void btnTrigger_Click(object sender, System.EventArgs e)
        {
            // Clears the previous response so an old reply is not read as the answer to this
            // trigger.
            txtResponse.Text = "";
            lblStatus.Text = "Sending trigger...";
            // DoEvents lets the status label repaint before the request blocks the UI thread.
            Application.DoEvents();
            IFTTTMakerChannel makerChannel = new IFTTTMakerChannel(txtMakerKey.Text);
            // Event name and values are passed as typed, including empty ones.
            makerChannel.Trigger(txtEvent.Text, txtValue1.Text, txtValue2.Text, txtValue3.Text);
            // The result is read from lastResponse after the call rather than from a return value.
            txtResponse.Text = makerChannel.lastResponse;
            lblStatus.Text = "";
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
            this.label1 = new System.Windows.Forms.Label();
            this.txtMakerKey = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtEvent = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtValue1 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtValue2 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtValue3 = new System.Windows.Forms.TextBox();
            this.btnTrigger = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.txtResponse = new System.Windows.Forms.TextBox();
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
            this.btnCancel.Location = new System.Drawing.Point(227, 287);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(133, 287);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Maker Key";
            // 
            // txtMakerKey
            // 
            this.txtMakerKey.Location = new System.Drawing.Point(26, 30);
            this.txtMakerKey.Name = "txtMakerKey";
            this.txtMakerKey.Size = new System.Drawing.Size(383, 20);
            this.txtMakerKey.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Event Name";
            // 
            // txtEvent
            // 
            this.txtEvent.Location = new System.Drawing.Point(14, 38);
            this.txtEvent.Name = "txtEvent";
            this.txtEvent.Size = new System.Drawing.Size(173, 20);
            this.txtEvent.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 65);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Value 1";
            // 
            // txtValue1
            // 
            this.txtValue1.Location = new System.Drawing.Point(14, 81);
            this.txtValue1.Name = "txtValue1";
            this.txtValue1.Size = new System.Drawing.Size(118, 20);
            this.txtValue1.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(135, 65);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(43, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Value 2";
            // 
            // txtValue2
            // 
            this.txtValue2.Location = new System.Drawing.Point(138, 81);
            this.txtValue2.Name = "txtValue2";
            this.txtValue2.Size = new System.Drawing.Size(118, 20);
            this.txtValue2.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(259, 65);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(43, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Value 3";
            // 
            // txtValue3
            // 
            this.txtValue3.Location = new System.Drawing.Point(262, 81);
            this.txtValue3.Name = "txtValue3";
            this.txtValue3.Size = new System.Drawing.Size(118, 20);
            this.txtValue3.TabIndex = 7;
            // 
            // btnTrigger
            // 
            this.btnTrigger.Location = new System.Drawing.Point(305, 36);
            this.btnTrigger.Name = "btnTrigger";
            this.btnTrigger.Size = new System.Drawing.Size(75, 23);
            this.btnTrigger.TabIndex = 8;
            this.btnTrigger.Text = "Trigger";
            this.btnTrigger.UseVisualStyleBackColor = true;
            this.btnTrigger.Click += new System.EventHandler(this.btnTrigger_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(11, 108);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(55, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "Response";
            // 
            // txtResponse
            // 
            this.txtResponse.Location = new System.Drawing.Point(14, 124);
            this.txtResponse.Multiline = true;
            this.txtResponse.Name = "txtResponse";
            this.txtResponse.ReadOnly = true;
            this.txtResponse.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtResponse.Size = new System.Drawing.Size(366, 60);
            this.txtResponse.TabIndex = 10;
            // 
            // grpTest
            // 
            this.grpTest.Controls.Add(this.label2);
            this.grpTest.Controls.Add(this.txtEvent);
            this.grpTest.Controls.Add(this.label3);
            this.grpTest.Controls.Add(this.txtValue1);
            this.grpTest.Controls.Add(this.label4);
            this.grpTest.Controls.Add(this.txtValue2);
            this.grpTest.Controls.Add(this.label5);
            this.grpTest.Controls.Add(this.txtValue3);
            this.grpTest.Controls.Add(this.btnTrigger);
            this.grpTest.Controls.Add(this.label6);
            this.grpTest.Controls.Add(this.txtResponse);
            this.grpTest.Location = new System.Drawing.Point(26, 66);
            this.grpTest.Name = "grpTest";
            this.grpTest.Size = new System.Drawing.Size(393, 200);
            this.grpTest.TabIndex = 2;
            this.grpTest.TabStop = false;
            this.grpTest.Text = "Test";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 322);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(445, 22);
            this.statusStrip1.TabIndex = 50;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(39, 17);
            this.lblStatus.Text = "Status";
            // 
            // ConfigIFTTT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(445, 344);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.grpTest);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtMakerKey);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigIFTTT";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "IFTTT Maker Channel Configuration";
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
