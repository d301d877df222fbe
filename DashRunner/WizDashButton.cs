/*
 * A three-page wizard that finds one new Dash button on the local network. The tab headers are
 * hidden, so PanelNav alone moves between the intro, scan and result pages. Starting a scan covers
 * addresses .1 to .255 of the local subnet through the scanner, whose events are re-posted onto
 * the UI thread. When the scan stops, the live hosts are looked up in the ARP table and matched by
 * MAC prefix against the manufacturer list. The caller reads _dashIp and _dashMac afterwards; both
 * are empty when nothing new was found or the wizard was cancelled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
namespace DashRunner {
    public class WizDashButton : System.Windows.Forms.Form {


        /// <summary>
        /// Setting WS_EX_COMPOSITED makes Windows paint the form and its children double-buffered,
        /// which keeps the pages from flickering as labels show and hide.
        /// </summary>
        protected override System.Windows.Forms.CreateParams CreateParams {
            get {
                System.Windows.Forms.CreateParams p = base.CreateParams;
                p.ExStyle |= 0x02000000;   // Turn on WS_EX_COMPOSITED
                return p;
            }
        }

        /// <summary>
        /// Results read by the caller: the IP, and the MAC in AA-BB-CC-DD-EE-FF form, or empty.
        /// </summary>
        public string _dashIp = "";
        public string _dashMac = "";
        // Buttons already configured; their MAC addresses are skipped when looking for a new one.
        private System.Collections.Generic.List<DashItem> _items = new System.Collections.Generic.List<DashItem>();
        private System.Collections.Generic.List<string> _aliveIps = new System.Collections.Generic.List<string>();
        private NetUtils.IPScanner _scanner = null;
        /// <summary>
        /// Manufacturer prefixes from macmanufacturers.csv, compared with the first eight
        /// characters of an ARP address.
        /// </summary>
        public System.Collections.Generic.List<MacLookup> _macList = new System.Collections.Generic.List<MacLookup>();

        private System.ComponentModel.IContainer components = null;
        private Button btnWizCancel;
        private Button btnWizNext;
        private Button btnWizPrev;
        private TabControl tcWiz;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private PictureBox pbBanner;
        private Label lblHeader1;
        private Label lblHeader2;
        private Label label1;
        private Label label2;
        private ProgressBar progBarScan;
        private Label lblScanOutcome;
        private Label lblScanComp2;
        private Label lblScanComp3;
        private TabPage tabPage3;
        private Button btnStartIPScan;
        private Label lblFinish;
        private Label lblDashMac;
        private TextBox txtDashMac;
        private Label lblDashIP;
        private TextBox txtDashIP;

        public WizDashButton(System.Collections.Generic.List<DashItem> items) {
            InitializeComponent();
            if (items != null) {
                _items = items;
            }
            // FlatButtons with a fixed item height of one pixel hides the tab strip, so the pages
            // change only through the wizard buttons.
            tcWiz.Appearance = TabAppearance.FlatButtons;
            tcWiz.ItemSize = new Size(0, 1);
            tcWiz.SizeMode = TabSizeMode.Fixed;
            _macList = SysProc.BuildMacManufacturerList();
            _scanner = new NetUtils.IPScanner(64, 2, false, 1500, 32, false, 32);
            // The handlers are attached here, before any scan can start. Each one re-posts itself
            // with BeginInvoke when it is called off the UI thread.
            _scanner.OnAliveHostFound += _scanner_OnAliveHostFound;
            _scanner.OnStartScan += _scanner_OnStartScan;
            _scanner.OnStopScan += _scanner_OnStopScan;
            _scanner.OnRestartScan += _scanner_OnRestartScan;
            _scanner.OnScanProgressUpdate += _scanner_OnScanProgressUpdate;
        }

        private void _scanner_OnStartScan(NetUtils.IPScanner scanner) {
            if (this.InvokeRequired) {
                this.BeginInvoke(new NetUtils.IPScanner.ScanStateChangeDelegate(_scanner_OnStartScan), scanner);
                return;
            }
            _aliveIps.Clear();
            Application.UseWaitCursor = true;
            // The wizard buttons stay disabled while the scanner runs, so the user cannot leave
            // the scan page mid-scan.
            btnWizCancel.Enabled = false;
            btnWizNext.Enabled = false;
            btnWizPrev.Enabled = false;
        }

        private void _scanner_OnAliveHostFound(NetUtils.IPScanner scanner, NetUtils.IPScanHostState host) {
            if (this.InvokeRequired) {
                this.BeginInvoke(new NetUtils.IPScanner.AliveHostFoundDelegate(_scanner_OnAliveHostFound), scanner, host);
                return;
            }
            _aliveIps.Add(host.Address.ToString());
            _aliveIps.Sort();
        }

        private void _scanner_OnStopScan(NetUtils.IPScanner scanner) {
            if (this.InvokeRequired) {
                this.BeginInvoke(new NetUtils.IPScanner.ScanStateChangeDelegate(_scanner_OnStopScan), scanner);
                return;
            }
            lblScanOutcome.Text = string.Format("Scanning complete. {0} hosts found.", _scanner.AliveHosts.Count);
            lblScanOutcome.Visible = true;
            lblScanComp2.Visible = true;
            // The first live Amazon host whose MAC is not already a configured button is taken.
            _dashIp = "";
            _dashMac = "";
            progBarScan.Value = 0;
            int count = 0;
            // Each ARP lookup runs here on the UI thread, and the progress bar is reused for this
            // pass: with four live hosts it reads 25, 50, 75, then 100.
            foreach (string ip in _aliveIps) {
                count++;
                int percent = 100 * count / _aliveIps.Count;
                progBarScan.Value = percent;
                string mac = SysProc.GetMacAddress(ip).ToUpper();
                // A full address is 17 characters. Requiring at least 10 keeps Substring(0, 8) in
                // range, and those eight characters are the AA-BB-CC manufacturer prefix.
                if (mac.Length >= 10) {
                    MacLookup match = _macList.FirstOrDefault(m => m.macPrefix == mac.Substring(0, 8));
                    if (match != null && match.macMfg == "Amazon Technologies Inc." &&
                        !_items.Any(i => string.Equals(i.macAddress, mac, StringComparison.OrdinalIgnoreCase))) {
                        _dashIp = ip;
                        _dashMac = mac;
                        break;
                    }
                }
            }
            bool found = _dashIp.Length > 0;
            // The detail fields show only when a new button was found.
            lblDashIP.Visible = found;
            txtDashIP.Visible = found;
            lblDashMac.Visible = found;
            txtDashMac.Visible = found;
            txtDashIP.Text = _dashIp;
            txtDashMac.Text = _dashMac;
            Application.UseWaitCursor = false;
            if (found) {
                lblScanComp3.Text = "New Dash button found!";
                lblFinish.Text = "New Dash button added:";
            } else {
                lblScanComp3.Text = "No new Dash buttons found.";
                lblFinish.Text = "No new Dash buttons found...  Please verify the Dash button is set up on your Wi-Fi network (without choosing a product), press it while scanning and try again.";
            }
            lblScanComp3.Visible = true;
            btnWizCancel.Enabled = true;
            btnWizNext.Enabled = true;
            btnWizPrev.Enabled = true;
            Application.UseWaitCursor = false;
            // The start button is hidden by now, so this moves from the scan page to the result
            // page and turns Next into Finish.
            PanelNav(1);
        }

        private void StartIPScan() {
            string[] octets = SysProc.GetLocalIPAddress().Split('.');
            string subnet = string.Format("{0}.{1}.{2}.", octets[0], octets[1], octets[2]);
            _scanner.Start(new NetUtils.IPScanRange(IPAddress.Parse(string.Format("{0}1", subnet)), IPAddress.Parse(string.Format("{0}255", subnet))));
        }

        private void _scanner_OnRestartScan(NetUtils.IPScanner scanner) {
            if (this.InvokeRequired) {
                this.BeginInvoke(new NetUtils.IPScanner.ScanStateChangeDelegate(_scanner_OnRestartScan), scanner);
            }
        }

        private void _scanner_OnScanProgressUpdate(NetUtils.IPScanner scanner, IPAddress currentAddress, ulong progress, ulong total) {
            if (this.InvokeRequired) {
                this.BeginInvoke(new NetUtils.IPScanner.ScanProgressUpdateDelegate(_scanner_OnScanProgressUpdate), scanner, currentAddress, progress, total);
                return;
            }
            // The values are widened to ulong before dividing, so the product cannot overflow: 128
            // of 255 gives 12800 / 255 = 50.
            int percent = (int)(100ul * progress / total);
            progBarScan.Value = percent;
        }

        private void btnWizCancel_Click(object sender, EventArgs e) {
            // Clearing _dashIp makes a cancelled wizard report no button.
            _dashIp = "";
            _dashMac = "";
            // The button's DialogResult.Cancel is what ends a ShowDialog call; Hide only takes the
            // form off screen.
            this.Hide();
        }

        private void btnWizNext_Click(object sender, EventArgs e) {
            PanelNav(1);
        }

        /// <summary>
        /// Runs on every page change. On the scan page, while the start button still shows, Next
        /// starts the scan instead of moving; when the scan ends, OnStopScan calls this to advance.
        /// When Next reads Finish, the wizard is finished first.
        /// </summary>
        private void PanelNav(int direction) {
            if (btnWizNext.Text == "Finish") {
                FinishWizard();
            }
            if (tcWiz.SelectedIndex == 1 && btnStartIPScan.Visible) {
                IPScanningChosen();
                return;
            }
            if (direction > 0 && tcWiz.SelectedIndex < tcWiz.TabPages.Count - 1) {
                tcWiz.SelectedIndex = tcWiz.SelectedIndex + direction;
            }
            if (direction < 0 && tcWiz.SelectedIndex > 0) {
                tcWiz.SelectedIndex -= 1;
            }
            btnWizPrev.Visible = tcWiz.SelectedIndex > 0;
            btnWizNext.Text = tcWiz.SelectedIndex == tcWiz.TabPages.Count - 1 ? "Finish" : "Next";
            switch (tcWiz.SelectedIndex) {
                case 0:
                    btnStartIPScan.Visible = true;
                    break;
                case 2:
                    btnWizNext.Focus();
                    break;
            }
            // Previous stays hidden from the scan page on, so a finished scan cannot be revisited.
            if (tcWiz.SelectedIndex >= 1) {
                btnWizPrev.Visible = false;
            }
        }

        private void FinishWizard() {
            _scanner.Stop(false);
            _scanner = null;
            // Setting DialogResult to OK closes a form shown with ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        private void btnWizPrev_Click(object sender, EventArgs e) {
            PanelNav(-1);
        }

        /// <summary>
        /// Both the start button and Next on the scan page call this. Hiding the start button is
        /// what lets PanelNav move past this page later.
        /// </summary>
        private void IPScanningChosen() {
            btnStartIPScan.Visible = false;
            label2.Visible = true;
            progBarScan.Visible = true;
            StartIPScan();
        }

        private void btnStartIPScan_Click(object sender, EventArgs e) {
            IPScanningChosen();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.btnWizCancel = new Button();
            this.btnWizNext = new Button();
            this.btnWizPrev = new Button();
            this.tcWiz = new TabControl();
            this.tabPage1 = new TabPage();
            this.label1 = new Label();
            this.tabPage2 = new TabPage();
            this.btnStartIPScan = new Button();
            this.lblScanComp3 = new Label();
            this.lblScanComp2 = new Label();
            this.lblScanOutcome = new Label();
            this.progBarScan = new ProgressBar();
            this.label2 = new Label();
            this.tabPage3 = new TabPage();
            this.lblDashIP = new Label();
            this.txtDashIP = new TextBox();
            this.lblDashMac = new Label();
            this.txtDashMac = new TextBox();
            this.lblFinish = new Label();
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
            this.label1.Text = "Make sure that the Dash button is set up on your Wi-Fi network with the Amazon app (stop before choosing a product) and keep it at hand. On the next page the network will be scanned: press the Dash button once as soon as scanning starts.";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.btnStartIPScan);
            this.tabPage2.Controls.Add(this.lblScanComp3);
            this.tabPage2.Controls.Add(this.lblScanComp2);
            this.tabPage2.Controls.Add(this.lblScanOutcome);
            this.tabPage2.Controls.Add(this.progBarScan);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(583, 271);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnStartIPScan
            // 
            this.btnStartIPScan.Location = new Point(220, 52);
            this.btnStartIPScan.Name = "btnStartIPScan";
            this.btnStartIPScan.Size = new Size(132, 39);
            this.btnStartIPScan.TabIndex = 7;
            this.btnStartIPScan.Text = "Start Scanning Network";
            this.btnStartIPScan.UseVisualStyleBackColor = true;
            this.btnStartIPScan.Click += new EventHandler(this.btnStartIPScan_Click);
            // 
            // lblScanComp3
            // 
            this.lblScanComp3.AutoSize = true;
            this.lblScanComp3.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblScanComp3.Location = new Point(20, 190);
            this.lblScanComp3.Name = "lblScanComp3";
            this.lblScanComp3.Size = new Size(114, 14);
            this.lblScanComp3.TabIndex = 12;
            this.lblScanComp3.Text = "(Buttons found...)";
            this.lblScanComp3.Visible = false;
            // 
            // lblScanComp2
            // 
            this.lblScanComp2.AutoSize = true;
            this.lblScanComp2.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblScanComp2.Location = new Point(20, 163);
            this.lblScanComp2.Name = "lblScanComp2";
            this.lblScanComp2.Size = new Size(113, 14);
            this.lblScanComp2.TabIndex = 11;
            this.lblScanComp2.Text = "Evaluating results...";
            this.lblScanComp2.Visible = false;
            // 
            // lblScanOutcome
            // 
            this.lblScanOutcome.AutoSize = true;
            this.lblScanOutcome.BackColor = Color.Transparent;
            this.lblScanOutcome.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblScanOutcome.Location = new Point(20, 139);
            this.lblScanOutcome.Name = "lblScanOutcome";
            this.lblScanOutcome.Size = new Size(102, 14);
            this.lblScanOutcome.TabIndex = 10;
            this.lblScanOutcome.Text = "(Scan complete.)";
            this.lblScanOutcome.Visible = false;
            // 
            // progBarScan
            // 
            this.progBarScan.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.progBarScan.Location = new Point(23, 97);
            this.progBarScan.Name = "progBarScan";
            this.progBarScan.Size = new Size(539, 23);
            this.progBarScan.TabIndex = 9;
            this.progBarScan.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(20, 71);
            this.label2.Name = "label2";
            this.label2.Size = new Size(300, 14);
            this.label2.TabIndex = 8;
            this.label2.Text = "Now scanning your network... press the Dash button now!";
            this.label2.Visible = false;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.lblDashIP);
            this.tabPage3.Controls.Add(this.txtDashIP);
            this.tabPage3.Controls.Add(this.lblDashMac);
            this.tabPage3.Controls.Add(this.txtDashMac);
            this.tabPage3.Controls.Add(this.lblFinish);
            this.tabPage3.Location = new Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new Size(583, 271);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // lblDashIP
            // 
            this.lblDashIP.AutoSize = true;
            this.lblDashIP.Location = new Point(10, 80);
            this.lblDashIP.Name = "lblDashIP";
            this.lblDashIP.Size = new Size(58, 13);
            this.lblDashIP.TabIndex = 25;
            this.lblDashIP.Text = "IP Address";
            this.lblDashIP.Visible = false;
            // 
            // txtDashIP
            // 
            this.txtDashIP.Location = new Point(81, 77);
            this.txtDashIP.Name = "txtDashIP";
            this.txtDashIP.ReadOnly = true;
            this.txtDashIP.Size = new Size(159, 20);
            this.txtDashIP.TabIndex = 24;
            this.txtDashIP.Visible = false;
            // 
            // lblDashMac
            // 
            this.lblDashMac.AutoSize = true;
            this.lblDashMac.Location = new Point(10, 106);
            this.lblDashMac.Name = "lblDashMac";
            this.lblDashMac.Size = new Size(70, 13);
            this.lblDashMac.TabIndex = 27;
            this.lblDashMac.Text = "MAC Address";
            this.lblDashMac.Visible = false;
            // 
            // txtDashMac
            // 
            this.txtDashMac.Location = new Point(81, 103);
            this.txtDashMac.Name = "txtDashMac";
            this.txtDashMac.ReadOnly = true;
            this.txtDashMac.Size = new Size(159, 20);
            this.txtDashMac.TabIndex = 26;
            this.txtDashMac.Visible = false;
            // 
            // lblFinish
            // 
            this.lblFinish.BackColor = Color.Transparent;
            this.lblFinish.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblFinish.Location = new Point(19, 20);
            this.lblFinish.Name = "lblFinish";
            this.lblFinish.Size = new Size(547, 47);
            this.lblFinish.TabIndex = 11;
            this.lblFinish.Text = "Dash button added:";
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
            this.lblHeader1.Text = "Amazon Dash Button Setup";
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
            this.lblHeader2.Text = "Find a new Dash button on your network.";
            // 
            // WizDashButton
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
            this.Name = "WizDashButton";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Dash Button Setup";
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
