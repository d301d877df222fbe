/*
 * A read-only window for a block of text. The constructor loads the text into a multiline,
 * non-wrapping, monospaced box. Either the Close button or Escape (the form's CancelButton) shuts
 * the window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DashRunner
{
	/// <summary>
	/// Shows a block of text read-only; callers set Text for the window title.
	/// </summary>
	public class LogViewer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TextBox txtLog;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public LogViewer(string text)
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // This assignment has to follow InitializeComponent, because txtLog does not exist
            // until that call creates it.
            txtLog.Text = text;
            // Leaves the caret at the start rather than the whole text selected.
            txtLog.Select(0, 0);
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// The button also carries DialogResult.Cancel, so a caller using ShowDialog gets
			// Cancel whichever way the window is closed.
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
            this.btnClose = new System.Windows.Forms.Button();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(537, 426);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // txtLog
            // 
            this.txtLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLog.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLog.Location = new System.Drawing.Point(12, 12);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtLog.Size = new System.Drawing.Size(600, 405);
            this.txtLog.TabIndex = 0;
            this.txtLog.WordWrap = false;
            // 
            // LogViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(624, 461);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.Name = "LogViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Log Viewer";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
