/*
 * A three-page setup dialog for a thermostat service. Page one opens the service's sign-in page
 * and gets a new authState. Page two trades the typed PIN for an access token and reads the
 * thermostat. Page three shows what was read. All state lives in the public _nest object, which
 * the caller reads once the dialog ends with OK (Finish) or Cancel (authState set to "").
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace DashRunner {
    /// <summary>
    /// Guided setup for a Nest thermostat: opens the Nest sign-in page so the user can get a PIN,
    /// trades the PIN for an access token and shows the thermostat that was reached.
    /// </summary>
    public class WizNest : System.Windows.Forms.Form {


        /// <summary>
        /// WS_EX_COMPOSITED makes Windows paint the whole form and its children double-buffered,
        /// which cuts flicker when pages swap.
        /// </summary>
        protected override System.Windows.Forms.CreateParams CreateParams {
            get {
                System.Windows.Forms.CreateParams p = base.CreateParams;
                p.ExStyle |= 0x02000000;   // Turn on WS_EX_COMPOSITED
                return p;
            }
        }

        /// <summary>
        /// Public so the caller can read the token, authState and thermostat values after the
        /// dialog closes.
        /// </summary>
        public NestThermostat _nest = new NestThermostat();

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
        private Button btnGetPin;
        private Label lblAuthStatus;
        private Label label2;
        private Label lblPin;
        private TextBox txtPin;
        private Label lblPinStatus;
        private Label lblFinish;
        private Label lblNestName;
        private TextBox txtNestName;
        private Label lblNestAmbient;
        private TextBox txtNestAmbient;
        private Label lblNestTarget;
        private TextBox txtNestTarget;

        public WizNest() {
            InitializeComponent();
            // Flat buttons with a 0x1 fixed item size hide the tab headers, so pages change only
            // through PanelNav.
            tcWiz.Appearance = TabAppearance.FlatButtons;
            tcWiz.ItemSize = new Size(0, 1);
            tcWiz.SizeMode = TabSizeMode.Fixed;
        }

        private void btnWizCancel_Click(object sender, EventArgs e) {
            // An empty authState tells the caller that no thermostat was connected.
            _nest.authState = "";
            // The designer also gives this button DialogResult.Cancel and makes it the form's
            // CancelButton, so Esc runs this handler too.
            this.Hide();
        }

        private void btnWizNext_Click(object sender, EventArgs e) {
            PanelNav(1);
        }

        private void btnWizPrev_Click(object sender, EventArgs e) {
            PanelNav(-1);
        }

        private void btnGetPin_Click(object sender, EventArgs e) {
            // The sign-in URL carries authState, so each attempt gets a fresh one.
            _nest.authState = Guid.NewGuid().ToString();
            try {
                _nest.GetNestAuth();
                lblAuthStatus.Text = "The Nest sign-in page was opened in your browser. Sign in, accept, then click Next and enter the PIN shown.";
            } catch (Exception ex) {
                lblAuthStatus.Text = "Could not open the Nest sign-in page: " + ex.Message;
            }
            lblAuthStatus.Visible = true;
        }

        private void PanelNav(int direction) {
            // The button text doubles as the "on last page" flag, so this literal must match the
            // one set below.
            if (btnWizNext.Text == "Finish") {
                FinishWizard();
                return;
            }
            // The PIN must give an access token before the wizard moves on.
            if (direction > 0 && tcWiz.SelectedIndex == 1 && !ConnectWithPin(txtPin.Text.Trim())) {
                return;
            }
            if (direction > 0 && tcWiz.SelectedIndex < tcWiz.TabPages.Count - 1) {
                tcWiz.SelectedIndex = tcWiz.SelectedIndex + direction;
            }
            if (direction < 0 && tcWiz.SelectedIndex > 0) {
                tcWiz.SelectedIndex -= 1;
            }
            // Once Next is clicked on page 1 and the PIN gives a token, the index becomes 2 (the
            // last page), so the button reads Finish and the next click ends the dialog.
            btnWizNext.Text = tcWiz.SelectedIndex == tcWiz.TabPages.Count - 1 ? "Finish" : "Next";
            // Previous is only offered on the PIN page, so the user can ask for a new PIN.
            btnWizPrev.Visible = tcWiz.SelectedIndex == 1;
            switch (tcWiz.SelectedIndex) {
                case 1:
                    txtPin.Focus();
                    break;
                case 2:
                    btnWizNext.Focus();
                    break;
            }
        }

        /// <summary>
        /// Trades the PIN for an access token and reads the thermostat. Returns false, with the
        /// reason in lblPinStatus and authState reset to "", when no token was received.
        /// </summary>
        private bool ConnectWithPin(string pin) {
            if (pin.Length == 0) {
                ShowPinStatus("Please enter the PIN shown on the Nest page.");
                return false;
            }
            // GetStatus does nothing without an authState, so one is made when the sign-in
            // button was not used in this run.
            if (_nest.authState.Length == 0) {
                _nest.authState = Guid.NewGuid().ToString();
            }
            _nest.pin = pin;
            // Clearing these first keeps a token or error from an earlier try from being read as
            // this try's result.
            _nest.accessToken = "";
            _nest.lastError = "";
            try {
                _nest.GetAccessToken(pin);
            } catch (Exception ex) {
                _nest.lastError = ex.Message;
            }
            if (string.IsNullOrEmpty(_nest.accessToken)) {
                _nest.accessToken = "";
                // authState is reset because each try is expected to use a new PIN.
                _nest.authState = "";
                ShowPinStatus("The PIN was not accepted by Nest. Please get a new PIN and try again." +
                    (_nest.lastError.Length > 0 ? " (" + _nest.lastError + ")" : ""));
                return false;
            }
            lblPinStatus.Visible = false;

            // GetStatus reports a failure in lastError, which was cleared before the token request.
            _nest.GetStatus();
            if (_nest.lastError.Length == 0) {
                lblFinish.Text = "Your Nest thermostat is connected:";
            } else {
                lblFinish.Text = "Connected to Nest, but the thermostat status could not be read: " + _nest.lastError;
            }
            txtNestName.Text = _nest.name;
            // Both temperatures are shown as plain ToString output, with no rounding or unit
            // conversion.
            txtNestAmbient.Text = _nest.ambientTemperature.ToString();
            txtNestTarget.Text = _nest.targetTemperature.ToString();
            return true;
        }

        private void ShowPinStatus(string text) {
            lblPinStatus.Text = text;
            lblPinStatus.Visible = true;
        }

        private void FinishWizard() {
            // Setting DialogResult on a modal form closes it and returns OK to ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ControlBox is turned off here, so Cancel and Finish are the only ways out of the dialog.
        /// </summary>
        private void InitializeComponent() {
            this.btnWizCancel = new Button();
            this.btnWizNext = new Button();
            this.btnWizPrev = new Button();
            this.tcWiz = new TabControl();
            this.tabPage1 = new TabPage();
            this.label1 = new Label();
            this.btnGetPin = new Button();
            this.lblAuthStatus = new Label();
            this.tabPage2 = new TabPage();
            this.label2 = new Label();
            this.lblPin = new Label();
            this.txtPin = new TextBox();
            this.lblPinStatus = new Label();
            this.tabPage3 = new TabPage();
            this.lblFinish = new Label();
            this.lblNestName = new Label();
            this.txtNestName = new TextBox();
            this.lblNestAmbient = new Label();
            this.txtNestAmbient = new TextBox();
            this.lblNestTarget = new Label();
            this.txtNestTarget = new TextBox();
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
            this.tabPage1.Controls.Add(this.btnGetPin);
            this.tabPage1.Controls.Add(this.lblAuthStatus);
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
            this.label1.Text = "DashRunner needs your permission to use your Nest thermostat. Click the button below to open the Nest sign-in page in your browser, sign in and accept. Nest will then show a PIN.";
            // 
            // btnGetPin
            // 
            this.btnGetPin.Location = new Point(220, 90);
            this.btnGetPin.Name = "btnGetPin";
            this.btnGetPin.Size = new Size(132, 39);
            this.btnGetPin.TabIndex = 8;
            this.btnGetPin.Text = "Get PIN from Nest";
            this.btnGetPin.UseVisualStyleBackColor = true;
            this.btnGetPin.Click += new EventHandler(this.btnGetPin_Click);
            // 
            // lblAuthStatus
            // 
            this.lblAuthStatus.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblAuthStatus.Location = new Point(20, 145);
            this.lblAuthStatus.Name = "lblAuthStatus";
            this.lblAuthStatus.Size = new Size(542, 47);
            this.lblAuthStatus.TabIndex = 9;
            this.lblAuthStatus.Visible = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.lblPin);
            this.tabPage2.Controls.Add(this.txtPin);
            this.tabPage2.Controls.Add(this.lblPinStatus);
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
            this.label2.Text = "Enter the PIN shown on the Nest page, then click Next.";
            // 
            // lblPin
            // 
            this.lblPin.AutoSize = true;
            this.lblPin.Location = new Point(20, 95);
            this.lblPin.Name = "lblPin";
            this.lblPin.Size = new Size(25, 13);
            this.lblPin.TabIndex = 8;
            this.lblPin.Text = "PIN";
            // 
            // txtPin
            // 
            this.txtPin.Location = new Point(60, 92);
            this.txtPin.Name = "txtPin";
            this.txtPin.Size = new Size(159, 20);
            this.txtPin.TabIndex = 9;
            // 
            // lblPinStatus
            // 
            this.lblPinStatus.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblPinStatus.ForeColor = Color.Firebrick;
            this.lblPinStatus.Location = new Point(20, 130);
            this.lblPinStatus.Name = "lblPinStatus";
            this.lblPinStatus.Size = new Size(542, 47);
            this.lblPinStatus.TabIndex = 10;
            this.lblPinStatus.Visible = false;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.lblNestTarget);
            this.tabPage3.Controls.Add(this.txtNestTarget);
            this.tabPage3.Controls.Add(this.lblNestAmbient);
            this.tabPage3.Controls.Add(this.txtNestAmbient);
            this.tabPage3.Controls.Add(this.lblNestName);
            this.tabPage3.Controls.Add(this.txtNestName);
            this.tabPage3.Controls.Add(this.lblFinish);
            this.tabPage3.Location = new Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new Size(583, 271);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // lblNestName
            // 
            this.lblNestName.AutoSize = true;
            this.lblNestName.Location = new Point(76, 80);
            this.lblNestName.Name = "lblNestName";
            this.lblNestName.Size = new Size(35, 13);
            this.lblNestName.TabIndex = 25;
            this.lblNestName.Text = "Name";
            // 
            // txtNestName
            // 
            this.txtNestName.Location = new Point(114, 77);
            this.txtNestName.Name = "txtNestName";
            this.txtNestName.ReadOnly = true;
            this.txtNestName.Size = new Size(159, 20);
            this.txtNestName.TabIndex = 24;
            // 
            // lblNestAmbient
            // 
            this.lblNestAmbient.AutoSize = true;
            this.lblNestAmbient.Location = new Point(17, 106);
            this.lblNestAmbient.Name = "lblNestAmbient";
            this.lblNestAmbient.Size = new Size(94, 13);
            this.lblNestAmbient.TabIndex = 27;
            this.lblNestAmbient.Text = "Current Temp (F)";
            // 
            // txtNestAmbient
            // 
            this.txtNestAmbient.Location = new Point(114, 103);
            this.txtNestAmbient.Name = "txtNestAmbient";
            this.txtNestAmbient.ReadOnly = true;
            this.txtNestAmbient.Size = new Size(159, 20);
            this.txtNestAmbient.TabIndex = 26;
            // 
            // lblNestTarget
            // 
            this.lblNestTarget.AutoSize = true;
            this.lblNestTarget.Location = new Point(24, 132);
            this.lblNestTarget.Name = "lblNestTarget";
            this.lblNestTarget.Size = new Size(87, 13);
            this.lblNestTarget.TabIndex = 29;
            this.lblNestTarget.Text = "Target Temp (F)";
            // 
            // txtNestTarget
            // 
            this.txtNestTarget.Location = new Point(114, 129);
            this.txtNestTarget.Name = "txtNestTarget";
            this.txtNestTarget.ReadOnly = true;
            this.txtNestTarget.Size = new Size(159, 20);
            this.txtNestTarget.TabIndex = 28;
            // 
            // lblFinish
            // 
            this.lblFinish.BackColor = Color.Transparent;
            this.lblFinish.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblFinish.Location = new Point(19, 20);
            this.lblFinish.Name = "lblFinish";
            this.lblFinish.Size = new Size(547, 47);
            this.lblFinish.TabIndex = 11;
            this.lblFinish.Text = "Your Nest thermostat is connected:";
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
            this.lblHeader1.Text = "Nest Thermostat Setup";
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
            this.lblHeader2.Text = "Set your Nest thermostat or home/away state with a Dash button.";
            // 
            // WizNest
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
            this.Name = "WizNest";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Nest Setup";
            this.tcWiz.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBanner)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
