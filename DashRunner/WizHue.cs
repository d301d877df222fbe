/*
 * Runs a three-page dialog that links the program to a Hue bridge over the bridge's local HTTP
 * API. Next and Previous both go through PanelNav, which checks the current page before it moves.
 * Page 0 needs a non-blank address, and page 1 advances only after RegisterUser posts to the
 * bridge and gets a username back. RegisterUser sets _hueUserKey and _hueBridgeIP together on
 * success, and Cancel empties both, so they hold a matching pair only after a successful link.
 * Page 2 shows the key, and Finish sets DialogResult to OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
namespace DashRunner {
    /// <summary>
    /// Guided setup for a Philips Hue bridge: takes the bridge address, asks the user to press the
    /// bridge's link button, then registers DashRunner as a user on the bridge.
    /// </summary>
    public class WizHue : System.Windows.Forms.Form {


        /// <summary>
        /// Composited painting draws the form and its child controls in one pass, which reduces
        /// flicker when the visible page changes.
        /// </summary>
        protected override System.Windows.Forms.CreateParams CreateParams {
            get {
                System.Windows.Forms.CreateParams p = base.CreateParams;
                p.ExStyle |= 0x02000000;   // Turn on WS_EX_COMPOSITED
                return p;
            }
        }

        /// <summary>
        /// Both stay empty until a username is received; a non-empty key always comes with the
        /// address it was registered at.
        /// </summary>
        public string _hueUserKey = "";
        public string _hueBridgeIP = "";

        private System.ComponentModel.IContainer components = null;
        private Button btnWizCancel;
        private Button btnWizNext;
        private Button btnWizPrev;
        private TabControl tcWiz;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private PictureBox pbBanner;
        private Label lblHeader1;
        private Label lblHeader2;
        private Label label1;
        private Label lblBridgeIp;
        private TextBox txtBridgeIp;
        private Label lblIpError;
        private Label label2;
        private Label lblLinkStatus;
        private Label lblFinish;
        private Label lblHueUser;
        private TextBox txtHueUser;

        /// <summary>
        /// Flat buttons with a one-pixel item height make the tab strip practically invisible, so
        /// pages are changed through Next and Previous.
        /// </summary>
        public WizHue() {
            InitializeComponent();
            tcWiz.Appearance = TabAppearance.FlatButtons;
            tcWiz.ItemSize = new Size(0, 1);
            tcWiz.SizeMode = TabSizeMode.Fixed;
        }

        private void btnWizCancel_Click(object sender, EventArgs e) {
            // Clearing the key makes a cancelled wizard report no bridge user.
            _hueUserKey = "";
            _hueBridgeIP = "";
            this.Hide();
        }

        private void btnWizNext_Click(object sender, EventArgs e) {
            PanelNav(1);
        }

        private void btnWizPrev_Click(object sender, EventArgs e) {
            PanelNav(-1);
        }

        /// <summary>
        /// direction is +1 for Next and -1 for Previous. Example: on page 1, Next runs
        /// RegisterUser; on success the index becomes 2, Next reads "Finish", Previous is hidden,
        /// and the key is copied into txtHueUser.
        /// </summary>
        private void PanelNav(int direction) {
            // The "Finish" caption marks the last page, so any press there closes the wizard
            // instead of navigating.
            if (btnWizNext.Text == "Finish") {
                FinishWizard();
                return;
            }
            if (direction > 0) {
                switch (tcWiz.SelectedIndex) {
                    case 0:
                        // An address is needed before the link button step.
                        if (txtBridgeIp.Text.Trim().Length == 0) {
                            lblIpError.Text = "Please enter the address of the Hue bridge.";
                            lblIpError.Visible = true;
                            return;
                        }
                        lblIpError.Visible = false;
                        lblLinkStatus.Visible = false;
                        break;
                    case 1:
                        // Registration must succeed before the wizard moves on; a failure is shown
                        // on this page and the user may press the link button and try again.
                        if (!RegisterUser(txtBridgeIp.Text.Trim())) {
                            return;
                        }
                        break;
                }
            }
            // The bounds checks keep SelectedIndex within 0 to TabPages.Count - 1.
            if (direction > 0 && tcWiz.SelectedIndex < tcWiz.TabPages.Count - 1) {
                tcWiz.SelectedIndex = tcWiz.SelectedIndex + direction;
            }
            if (direction < 0 && tcWiz.SelectedIndex > 0) {
                tcWiz.SelectedIndex -= 1;
            }
            btnWizNext.Text = tcWiz.SelectedIndex == tcWiz.TabPages.Count - 1 ? "Finish" : "Next";
            // Previous is only offered on the link button page; once the user is registered there
            // is no going back.
            btnWizPrev.Visible = tcWiz.SelectedIndex == 1;
            switch (tcWiz.SelectedIndex) {
                case 0:
                    txtBridgeIp.Focus();
                    break;
                case 2:
                    txtHueUser.Text = _hueUserKey;
                    lblFinish.Text = string.Format("DashRunner is now registered with the Hue bridge at {0}.", _hueBridgeIP);
                    btnWizNext.Focus();
                    break;
            }
        }

        /// <summary>
        /// Asks the bridge at address (host or host:port) for a new user. On success the key and
        /// address are kept and true is returned; otherwise the reason is shown in lblLinkStatus.
        /// </summary>
        private bool RegisterUser(string address) {
            string reply;
            try {
                // The address goes into the URL as typed, so an optional port works. A malformed
                // address makes Create throw, and the catch below reports it.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(string.Format("http://{0}/api", address));
                request.Method = "POST";
                request.ContentType = "application/json";
                // 10000 ms is 10 seconds. A timeout, refused connection or HTTP error status
                // throws and lands in the catch below.
                request.Timeout = 10000;
                // The body is, for example, {"devicetype":"DashRunner#OFFICE-PC"}.
                JObject body = new JObject(new JProperty("devicetype", "DashRunner#" + Environment.MachineName));
                byte[] data = Encoding.UTF8.GetBytes(body.ToString(Newtonsoft.Json.Formatting.None));
                // ContentLength has to be set before the request stream is opened.
                request.ContentLength = data.Length;
                using (Stream rs = request.GetRequestStream()) {
                    rs.Write(data, 0, data.Length);
                }
                using (WebResponse response = request.GetResponse())
                using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8)) {
                    reply = sr.ReadToEnd();
                }
            } catch (Exception ex) {
                ShowLinkStatus(string.Format("Could not reach the Hue bridge at {0}: {1}", address, ex.Message));
                return false;
            }

            string user = "";
            string error = "";
            try {
                // The bridge answers with an array, e.g. [{"success":{"username":"abc"}}] or
                // [{"error":{"type":101,"description":"link button not pressed"}}].
                JArray items = JArray.Parse(reply);
                // The first username found wins and ends the loop. Only the first error
                // description is kept, so a reply listing an error and then a success still counts
                // as linked.
                foreach (JToken item in items) {
                    JToken success = item["success"];
                    JToken err = item["error"];
                    if (success != null && success["username"] != null) {
                        user = (string)success["username"];
                        break;
                    }
                    if (err != null && error.Length == 0) {
                        // A missing description casts to null and becomes "", which falls back to
                        // the generic message below.
                        error = (string)err["description"] ?? "";
                    }
                }
            } catch (Exception) {
                error = "Unexpected reply from the Hue bridge.";
            }

            if (string.IsNullOrEmpty(user)) {
                ShowLinkStatus(error.Length > 0 ? error : "Unexpected reply from the Hue bridge.");
                return false;
            }
            _hueUserKey = user;
            _hueBridgeIP = address;
            // Hides a failure message left by an earlier attempt.
            lblLinkStatus.Visible = false;
            return true;
        }

        private void ShowLinkStatus(string text) {
            lblLinkStatus.Text = text;
            lblLinkStatus.Visible = true;
        }

        /// <summary>
        /// For a form shown modally, setting DialogResult closes it.
        /// </summary>
        private void FinishWizard() {
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Cancel button is also the form's CancelButton, so pressing Escape clears the fields
        /// through the same handler.
        /// </summary>
        private void InitializeComponent() {
            this.btnWizCancel = new Button();
            this.btnWizNext = new Button();
            this.btnWizPrev = new Button();
            this.tcWiz = new TabControl();
            this.tabPage1 = new TabPage();
            this.label1 = new Label();
            this.lblBridgeIp = new Label();
            this.txtBridgeIp = new TextBox();
            this.lblIpError = new Label();
            this.tabPage2 = new TabPage();
            this.label2 = new Label();
            this.lblLinkStatus = new Label();
            this.tabPage3 = new TabPage();
            this.lblFinish = new Label();
            this.lblHueUser = new Label();
            this.txtHueUser = new TextBox();
            this.pbBanner = new PictureBox();
            this.lblHeader1 = new Label();
            this.lblHeader2 = new Label();
            this.tcWiz.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBanner)).BeginInit();
            this.SuspendLayout();
            // 
            // btnWizCancel
            // 
            this.btnWizCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnWizCancel.DialogResult = DialogResult.Cancel;
            this.btnWizCancel.Location = new Point(12, 371);
            this.btnWizCancel.Name = "btnWizCancel";
            this.btnWizCancel.Size = new Size(75, 23);
            this.btnWizCancel.TabIndex = 2;
            this.btnWizCancel.Text = "Cancel";
            this.btnWizCancel.UseVisualStyleBackColor = true;
            this.btnWizCancel.Click += new EventHandler(this.btnWizCancel_Click);
            // 
            // btnWizNext
            // 
            this.btnWizNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnWizNext.Location = new Point(504, 371);
            this.btnWizNext.Name = "btnWizNext";
            this.btnWizNext.Size = new Size(75, 23);
            this.btnWizNext.TabIndex = 0;
            this.btnWizNext.Text = "Next";
            this.btnWizNext.UseVisualStyleBackColor = true;
            this.btnWizNext.Click += new EventHandler(this.btnWizNext_Click);
            // 
            // btnWizPrev
            // 
            this.btnWizPrev.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnWizPrev.Location = new Point(423, 371);
            this.btnWizPrev.Name = "btnWizPrev";
            this.btnWizPrev.Size = new Size(75, 23);
            this.btnWizPrev.TabIndex = 1;
            this.btnWizPrev.Text = "Previous";
            this.btnWizPrev.UseVisualStyleBackColor = true;
            this.btnWizPrev.Visible = false;
            this.btnWizPrev.Click += new EventHandler(this.btnWizPrev_Click);
            // 
            // tcWiz
            // 
            this.tcWiz.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tcWiz.Controls.Add(this.tabPage1);
            this.tcWiz.Controls.Add(this.tabPage2);
            this.tcWiz.Controls.Add(this.tabPage3);
            this.tcWiz.Location = new Point(0, 67);
            this.tcWiz.Name = "tcWiz";
            this.tcWiz.SelectedIndex = 0;
            this.tcWiz.Size = new Size(591, 297);
            this.tcWiz.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.lblBridgeIp);
            this.tabPage1.Controls.Add(this.txtBridgeIp);
            this.tabPage1.Controls.Add(this.lblIpError);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(583, 271);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(20, 21);
            this.label1.Name = "label1";
            this.label1.Size = new Size(542, 55);
            this.label1.TabIndex = 7;
            this.label1.Text = "Make sure that the Hue bridge is plugged in and connected to your network. Enter the IP address of the bridge below (for example 192.168.1.20).";
            // 
            // lblBridgeIp
            // 
            this.lblBridgeIp.AutoSize = true;
            this.lblBridgeIp.Location = new Point(20, 95);
            this.lblBridgeIp.Name = "lblBridgeIp";
            this.lblBridgeIp.Size = new Size(98, 13);
            this.lblBridgeIp.TabIndex = 8;
            this.lblBridgeIp.Text = "Bridge IP Address";
            // 
            // txtBridgeIp
            // 
            this.txtBridgeIp.Location = new Point(124, 92);
            this.txtBridgeIp.Name = "txtBridgeIp";
            this.txtBridgeIp.Size = new Size(159, 20);
            this.txtBridgeIp.TabIndex = 9;
            // 
            // lblIpError
            // 
            this.lblIpError.AutoSize = true;
            this.lblIpError.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblIpError.ForeColor = Color.Firebrick;
            this.lblIpError.Location = new Point(20, 130);
            this.lblIpError.Name = "lblIpError";
            this.lblIpError.Size = new Size(10, 14);
            this.lblIpError.TabIndex = 10;
            this.lblIpError.Visible = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.lblLinkStatus);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(583, 271);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(20, 21);
            this.label2.Name = "label2";
            this.label2.Size = new Size(542, 55);
            this.label2.TabIndex = 7;
            this.label2.Text = "Press the round link button on top of the Hue bridge, then click Next within 30 seconds.";
            // 
            // lblLinkStatus
            // 
            this.lblLinkStatus.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblLinkStatus.ForeColor = Color.Firebrick;
            this.lblLinkStatus.Location = new Point(20, 100);
            this.lblLinkStatus.Name = "lblLinkStatus";
            this.lblLinkStatus.Size = new Size(542, 47);
            this.lblLinkStatus.TabIndex = 8;
            this.lblLinkStatus.Visible = false;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.lblHueUser);
            this.tabPage3.Controls.Add(this.txtHueUser);
            this.tabPage3.Controls.Add(this.lblFinish);
            this.tabPage3.Location = new Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new Size(583, 271);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // lblHueUser
            // 
            this.lblHueUser.AutoSize = true;
            this.lblHueUser.Location = new Point(20, 80);
            this.lblHueUser.Name = "lblHueUser";
            this.lblHueUser.Size = new Size(51, 13);
            this.lblHueUser.TabIndex = 23;
            this.lblHueUser.Text = "User Key";
            // 
            // txtHueUser
            // 
            this.txtHueUser.Location = new Point(80, 77);
            this.txtHueUser.Name = "txtHueUser";
            this.txtHueUser.ReadOnly = true;
            this.txtHueUser.Size = new Size(320, 20);
            this.txtHueUser.TabIndex = 22;
            // 
            // lblFinish
            // 
            this.lblFinish.BackColor = Color.Transparent;
            this.lblFinish.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblFinish.Location = new Point(19, 20);
            this.lblFinish.Name = "lblFinish";
            this.lblFinish.Size = new Size(547, 47);
            this.lblFinish.TabIndex = 11;
            this.lblFinish.Text = "DashRunner is now registered with the Hue bridge.";
            // 
            // pbBanner
            // 
            this.pbBanner.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pbBanner.BackColor = Color.LightSlateGray;
            this.pbBanner.BorderStyle = BorderStyle.FixedSingle;
            this.pbBanner.Location = new Point(0, 0);
            this.pbBanner.Name = "pbBanner";
            this.pbBanner.Size = new Size(591, 67);
            this.pbBanner.TabIndex = 4;
            this.pbBanner.TabStop = false;
            // 
            // lblHeader1
            // 
            this.lblHeader1.AutoSize = true;
            this.lblHeader1.BackColor = Color.LightSlateGray;
            this.lblHeader1.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader1.ForeColor = Color.White;
            this.lblHeader1.Location = new Point(13, 13);
            this.lblHeader1.Name = "lblHeader1";
            this.lblHeader1.Size = new Size(195, 19);
            this.lblHeader1.TabIndex = 5;
            this.lblHeader1.Text = "Philips Hue Lighting Setup";
            // 
            // lblHeader2
            // 
            this.lblHeader2.AutoSize = true;
            this.lblHeader2.BackColor = Color.LightSlateGray;
            this.lblHeader2.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader2.ForeColor = Color.White;
            this.lblHeader2.Location = new Point(34, 42);
            this.lblHeader2.Name = "lblHeader2";
            this.lblHeader2.Size = new Size(301, 14);
            this.lblHeader2.TabIndex = 6;
            this.lblHeader2.Text = "Control your Hue lights, groups and scenes with a Dash button.";
            // 
            // WizHue
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnWizCancel;
            this.ClientSize = new Size(591, 406);
            this.ControlBox = false;
            this.Controls.Add(this.lblHeader2);
            this.Controls.Add(this.lblHeader1);
            this.Controls.Add(this.tcWiz);
            this.Controls.Add(this.btnWizPrev);
            this.Controls.Add(this.btnWizNext);
            this.Controls.Add(this.btnWizCancel);
            this.Controls.Add(this.pbBanner);
            this.Name = "WizHue";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Hue Setup";
            this.tcWiz.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBanner)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
