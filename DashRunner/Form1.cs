/*
 * Hosts the main window of a Dash button watcher: it loads an XML configuration of buttons and
 * their actions, then, while running, keeps pinging each enabled button's IP address and treats a
 * successful reply from the expected MAC address as a press. A press passes through debounce
 * checks, is recorded on the DashItem, and runs the actions whose press number matches: REST
 * calls, IFTTT triggers, programs, Blue Iris, Nest, WeMo, Hue and pauses. Background workers
 * refresh integration data and check for a newer release at startup. An IP scanner rediscovers
 * buttons whose addresses changed. The static _config is shared with every configuration dialog,
 * and LoadConfig replaces it wholesale, so references to older DashItems go stale after each
 * reload.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Media;
using System.Xml.Serialization;
using Newtonsoft.Json;
using NetUtils;

namespace DashRunner
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Static and shared by reference with every config dialog and wizard; LoadConfig swaps in
		/// a freshly deserialized instance, so callers must read it through this field rather than
		/// keep their own copy.
		/// </summary>
		private static Config _config = new Config();
		private CommonApplicationData commonApplicationData = new CommonApplicationData("DashRunner", "Data");
		/// <summary>
		/// Governs the polling loop in WatchForButton and per-item processing; set only through
		/// ToggleRunningState so the toolbar and layout stay in step with it.
		/// </summary>
		private bool _isRunning = false;
		private bool _changesMade = false;
		private bool _testRunning = false;
		private string _drVersion;
		/// <summary>
		/// Hosts the scanner reported as alive during the current scan, kept sorted; cleared at
		/// each scan start and read by UpdateButtonIPAddresses.
		/// </summary>
		private List<string> _aliveIps = new List<string>();
		private IPScanner _scanner;
		/// <summary>
		/// The row selected in the grid, used by the stats panel, editing and the log viewer. It is
		/// distinct from _processingItem, which the polling loop sets before each ping.
		/// </summary>
		private DashItem _currentDashItem;
		private DashItem _processingItem;
		/// <summary>
		/// Captured once after InitializeComponent so ToggleRunningState can restore the log group
		/// after enlarging it while running.
		/// </summary>
		private Point _logGroupDefaultLocation;
		private int _logGroupDefaultHeight;
		private BackgroundWorker bwUpdateSystemInfo;
		private BackgroundWorker bwUpdateNestInfo;
		private BackgroundWorker bwAvgTime;
		private string _avgButtonTime = "";
		/// <summary>
		/// One-byte ping payload and options (TTL 50, don't fragment) reused for every button ping.
		/// </summary>
		byte[] buffer = Encoding.ASCII.GetBytes(".");
		PingOptions options = new PingOptions(50, true);
		private List<SmsGateway> _smsGateways = new List<SmsGateway>();
		public bool killApp = false;
		/// <summary>
		/// Launches the updater in tsbUpdate_Click; killApp turns true only once that launch has
		/// succeeded.
		/// </summary>
		public Process killProc = new Process();

		public Form1()
		{
			InitializeComponent();

			// Every data file (config, button logs, backups) lives under this directory, so it is
			// set before anything else reads _config.
			_config.dataDirectory = commonApplicationData.ToString() + "\\";
			if (!Directory.Exists(_config.dataDirectory)) Directory.CreateDirectory(_config.dataDirectory);
			// Migration: copies config.xml and gitweb.txt from the older per-user location and
			// then from the working directory, each only when the data directory lacks that file.
			// The per-user copy therefore wins when both exist, and copy failures are ignored.
			String oldAppData = string.Format("{0}\\DashRunner\\", Environment.GetEnvironmentVariable("APPDATA"));
			try
			{
				if (File.Exists(oldAppData + "config.xml") && !File.Exists(_config.dataDirectory + "config.xml"))
				{
					File.Copy(oldAppData + "config.xml", _config.dataDirectory + "config.xml");
				}
				if (File.Exists(oldAppData + "gitweb.txt") && !File.Exists(_config.dataDirectory + "gitweb.txt"))
				{
					File.Copy(oldAppData + "gitweb.txt", _config.dataDirectory + "gitweb.txt");
				}
			}
			catch (Exception)
			{
			}
			try
			{
				if (File.Exists("config.xml") && !File.Exists(_config.dataDirectory + "config.xml"))
				{
					File.Copy("config.xml", _config.dataDirectory + "config.xml");
				}
				if (File.Exists("gitweb.txt") && !File.Exists(_config.dataDirectory + "gitweb.txt"))
				{
					File.Copy("gitweb.txt", _config.dataDirectory + "gitweb.txt");
				}
			}
			catch (Exception)
			{
			}

			this._logGroupDefaultLocation = this.grpLog.Location;
			this._logGroupDefaultHeight = this.grpLog.Height;

			this.tsbUpdate.Visible = false;

			this.dgvButtons.DataSource = _config.items;

			_config.configFile = _config.dataDirectory + "config.xml";

			FileInfo fi = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + "dashrunner.exe");
			// Version string is built from the executable's write time in fixed-width yyMMdd.HHmm
			// form, so later builds sort later as plain strings; bwUpdateSystemInfo_DoWork relies
			// on that when comparing against the release notes.
			this._drVersion = string.Format("Version 1.{0:yyMMdd.HHmm}", fi.LastWriteTime);
			this.Text = string.Format("DashRunner - {0}", this._drVersion);

			// Backs up the config once per build: "config.xml" becomes "config" plus the build
			// stamp plus ".xml", and an existing backup is never overwritten.
			String copyConfig = _config.configFile.Replace(".xml", string.Format("{0:yyMMdd.HHmm}.xml", fi.LastWriteTime));
			if (!File.Exists(copyConfig))
			{
				try
				{
					File.Copy(_config.configFile, copyConfig);
				}
				catch (Exception) { }
			}

			// LoadConfig must run before the startMinimized and autoStartRunning checks below,
			// because those flags come from the file.
			LoadConfig();
			if (_config.startMinimized)
			{
				WindowState = FormWindowState.Minimized;
				if (_config.minimizeToTray)
				{
					ShowInTaskbar = false;
					notifyIcon1.BalloonTipTitle = string.Format("DashRunner ({0})", this._isRunning ? "Running" : "Stopped");
					notifyIcon1.Visible = true;
					notifyIcon1.ShowBalloonTip(500);
					Hide();
				}
			}

			// Startup refreshes run off the UI thread: system info (Hue lists, CSV tables, update
			// check), Nest status and the Blue Iris camera list. Only the first reports back, to
			// show the update button.
			this.bwUpdateSystemInfo = new BackgroundWorker();
			this.bwUpdateSystemInfo.WorkerReportsProgress = false;
			this.bwUpdateSystemInfo.WorkerSupportsCancellation = false;
			this.bwUpdateSystemInfo.DoWork += new DoWorkEventHandler(bwUpdateSystemInfo_DoWork);
			this.bwUpdateSystemInfo.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwUpdateSystemInfo_WorkCompleted);
			this.bwUpdateSystemInfo.RunWorkerAsync();

			this.bwUpdateNestInfo = new BackgroundWorker();
			this.bwUpdateNestInfo.WorkerReportsProgress = false;
			this.bwUpdateNestInfo.WorkerSupportsCancellation = false;
			this.bwUpdateNestInfo.DoWork += new DoWorkEventHandler(bwUpdateNestInfo_DoWork);
			this.bwUpdateNestInfo.RunWorkerAsync();

			BackgroundWorker bwUpdateBIInfo = new BackgroundWorker();
			bwUpdateBIInfo.WorkerReportsProgress = false;
			bwUpdateBIInfo.WorkerSupportsCancellation = false;
			bwUpdateBIInfo.DoWork += new DoWorkEventHandler(bwUpdateBIInfo_DoWork);
			bwUpdateBIInfo.RunWorkerAsync();

			this._scanner = new IPScanner(64, 2, false, 1500, 32, false, 32);
			// Scanner callbacks arrive on worker threads; each handler below re-posts itself to
			// the UI thread with BeginInvoke before touching controls.
			this._scanner.OnAliveHostFound += new IPScanner.AliveHostFoundDelegate(_scanner_OnAliveHostFound);
			this._scanner.OnStartScan += new IPScanner.ScanStateChangeDelegate(_scanner_OnStartScan);
			this._scanner.OnStopScan += new IPScanner.ScanStateChangeDelegate(_scanner_OnStopScan);
			this._scanner.OnRestartScan += new IPScanner.ScanStateChangeDelegate(_scanner_OnRestartScan);
			this._scanner.OnScanProgressUpdate += new IPScanner.ScanProgressUpdateDelegate(_scanner_OnScanProgressUpdate);

			// The cancel button is visible only while an auto start is pending; the timer fires
			// once after 10000 ms and then calls tsbStart_Click.
			this.tsbAutoStartCancel.Visible = _config.autoStartRunning;
			if (_config.autoStartRunning)
			{
				this.lblStatus.Text = "Processing will automatically start after a 10 pause...";
				this.tmrAutoStart.Interval = 10000;
				this.tmrAutoStart.Enabled = true;
			}
		}

		private void tmrAutoStart_Tick(object sender, EventArgs e)
		{
			// Disabling the timer before starting makes this a one-shot; a tick that arrives after
			// cancellation does nothing.
			if (!this.tmrAutoStart.Enabled) return;

			this.tmrAutoStart.Enabled = false;
			this.tsbAutoStartCancel.Visible = false;
			tsbStart_Click(sender, e);
		}

		private void Form1_Shown(object sender, EventArgs e)
		{
			// With buttons already configured, this only fills the stats panel. An empty list is
			// treated as a first run and walks through the add-button wizard, then offers each
			// integration whose key setting is still empty.
			if (_config.items.Count > 0)
			{
				UpdateCurrentButtonFromRow();
				return;
			}

			if (MessageBox.Show("This looks like the first time you are using DashRunner.\n" +
			                    "Would you like to go through guided setup?", "Initial Setup",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;

			this.DashButtonAddWiz();

			if (_config.hueBridge.hueUser.Length == 0 &&
			    MessageBox.Show("Would you like to connect to a Philips Hue lighting system?", "Philips Hue Setup",
				    MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
			    DialogResult.Yes)
				HueSetup();

			if (_config.nestThermostat.authState.Length == 0 &&
			    MessageBox.Show("Would you like to connect to a Nest Thermostat system?", "Nest Setup", MessageBoxButtons.YesNo,
				    MessageBoxIcon.Question) ==
			    DialogResult.Yes)
				NestSetup();

			if (_config.wemoSwitch.ipAddress.Length == 0 &&
			    MessageBox.Show("Would you like to connect to a WeMo smart switch?", "WeMo Setup", MessageBoxButtons.YesNo,
				    MessageBoxIcon.Question) ==
			    DialogResult.Yes)
				WeMoSetup();
		}

		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Stops polling and saves button state (press counts, last press) before the form goes
			// away; the wait blocks the UI thread for one second.
			if (this._isRunning)
			{
				ToggleRunningState(false);
				LogEntry("Waiting for background processes to stop...");
				SaveConfig(false);
				Thread.Sleep(1000);
			}
		}

		private void Form1_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Only prompts when FlagAsChanged(true) was set; Application.Exit ends the message
			// loop even though the tray icon is still active.
			if (this._changesMade
			    && MessageBox.Show("Save changes?", "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				SaveConfig(false);
			Application.Exit();
		}

		private void Form1_Resize(object sender, EventArgs e)
		{
			// When tray mode is on, minimizing hides the window and shows a balloon with the
			// running state; restoring to Normal hides the tray icon again.
			if (!_config.minimizeToTray)
				return;

			if (FormWindowState.Minimized == this.WindowState)
			{
				this.notifyIcon1.BalloonTipTitle = string.Format("DashRunner ({0})", this._isRunning ? "Running" : "Stopped");
				this.notifyIcon1.Visible = true;
				this.notifyIcon1.ShowBalloonTip(500);
				Hide();
				return;
			}

			if (this.WindowState == FormWindowState.Normal)
			{
				this.notifyIcon1.Visible = false;
			}
		}

		/// <summary>
		/// Runs on a worker thread; any results are left on the shared _config.nestThermostat.
		/// </summary>
		private void bwUpdateNestInfo_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			_config.nestThermostat.GetStatus();
		}

		private void bwUpdateBIInfo_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// Short-circuit keeps Login from running when no Blue Iris host is configured;
			// "camlist" is fetched only after a successful login.
			if (_config.blueIris.ipAndPort.Length > 0 && _config.blueIris.Login())
				_config.blueIris.Command("camlist","","",false);
		}

		private void bwUpdateSystemInfo_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// Lists are cleared before rebuilding so a rerun after HueSetup does not duplicate
			// entries; colors are cleared here too and then refilled from huechart.csv below.
			if (_config.hueBridge.hueBridgeIp.Length > 0)
			{
				_config.hueBridge.colors.Clear();
				_config.hueBridge.groups.Clear();
				_config.hueBridge.lights.Clear();
				_config.hueBridge.scenes.Clear();
				_config.hueBridge.BuildHueItemLists("lights");
				_config.hueBridge.BuildHueItemLists("groups");
				_config.hueBridge.BuildHueItemLists("scenes");
			}

			if (File.Exists("huechart.csv"))
			{
				string[] chartLines = File.ReadAllLines("huechart.csv");
				foreach (string l in chartLines)
				{
					// Splitting on double quotes puts the quoted fields at odd indices: a line
					// like Name, "a","b","c","d" yields "Name, " at 0 and a, b, c, d at 1, 3, 5
					// and 7. Spaces and commas are stripped from the leading name.
					string[] colors = l.Split('"');
					_config.hueBridge.colors
						.Add(new HueColor(colors[0].Replace(" ", "").Replace(",", ""), colors[1], colors[3], colors[5], colors[7]));
				}
			}

			if (File.Exists("smsgateways.csv"))
			{
				string[] gatewayLines = File.ReadAllLines("smsgateways.csv");
				foreach (string gl in gatewayLines)
				{
					// Each line must have at least three comma-separated fields; Contains depends
					// on SmsGateway's own equality to skip repeats.
					string[] gwArgs = gl.Split(',');
					SmsGateway gw = new SmsGateway(gwArgs[0], gwArgs[1], gwArgs[2]);
					if (!_smsGateways.Contains(gw))
					{
						_smsGateways.Add(gw);
					}
				}
			}

			// Swaps in a downloaded replacement for the updater: the old executable is deleted,
			// and the new one is renamed only if the delete actually succeeded.
			if (File.Exists("AppAutoUpdater.exe.new"))
			{
				if (File.Exists("AppAutoUpdater.exe"))
				{
					try
					{
						File.Delete("AppAutoUpdater.exe");
					}
					catch (Exception) { }
				}
				if (!File.Exists("AppAutoUpdater.exe"))
				{
					try
					{
						File.Move("AppAutoUpdater.exe.new", "AppAutoUpdater.exe");
					}
					catch (Exception) { }
				}
			}

			bool gotNotesFile = false;
			// Notes go to a GUID-named temp file so concurrent instances never share it; the file
			// is deleted at the end whether or not the download worked.
			String fileNameTemp = String.Format("{0}{1}.txt", Path.GetTempPath(), Guid.NewGuid());
			try
			{
				using (WebClient fd = new WebClient())
				{
					fd.DownloadFile("https://downloads.example/releasenotes.txt", fileNameTemp);
					gotNotesFile = true;
				}
			}
			catch
			{
				gotNotesFile = false;
			}

			if (AppDomain.CurrentDomain.BaseDirectory.ToLower().Contains("\\projects\\dashrunner\\dashrunner\\bin\\"))
			{
				File.Delete(fileNameTemp);
				File.Copy("i:\\Projects\\DashRunner\\releasenotes.txt", fileNameTemp);
			}

			if (gotNotesFile)
			{
				string localVersion = "";
				using (StreamReader r = new StreamReader(fileNameTemp))
				{
					localVersion = r.ReadLine();
				}

				// Result is set only after a successful download: true when the notes' first line
				// sorts after this build's version string. Otherwise Result stays null.
				e.Result = string.Compare(localVersion, _drVersion) > 0;
			}

			try
			{
				File.Delete(fileNameTemp);
			}
			catch (Exception) { }
		}

		private void bwUpdateSystemInfo_WorkCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.lblStatus.Text = "";
			// A null Result or a worker error both leave the update button hidden, since the
			// nullable cast then does not equal true.
			this.tsbUpdate.Visible = e.Error == null && (e.Result as bool?) == true;
		}

		private void bwAvgTime_DoWork(object sender, DoWorkEventArgs e)
		{
			// Reads the current button's log, written by RunActionSequence with a 19-character
			// "yyyy-MM-dd HH:mm:ss" prefix; lines too short or with an unparseable prefix are
			// skipped.
			this._avgButtonTime = "";

			string[] buttonLog = File.ReadAllLines(this._currentDashItem.logFile);
			double ttlMinBetweenLogs = 0;
			int logCount = 0;
			DateTime last = DateTime.MinValue;

			foreach (string l in buttonLog)
			{
				// Cancellation is polled per line, so a stop request takes effect before the next
				// line is read.
				if (this.bwAvgTime.CancellationPending)
					return;

				if (l.Length > 19)
				{
					DateTime tst = DateTime.MinValue;
					try
					{
						tst = Convert.ToDateTime(l.Substring(0, 19));
					}
					catch
					{
						tst = DateTime.MinValue;
					}

					if (tst != DateTime.MinValue)
					{
						if (last == DateTime.MinValue)
							last = tst;

						logCount++;
						TimeSpan minBetween = tst - last;
						ttlMinBetweenLogs = minBetween.TotalMinutes;
					}
				}
			}

			double avgMins = ttlMinBetweenLogs / (logCount - 1);
			short avg_Hours = Convert.ToInt16(Math.Truncate(avgMins / 60));
			this._avgButtonTime = string.Format("{0} Hrs {1} Min", avg_Hours, avgMins - (avg_Hours * 60));
		}

		void bwAvgTime_WorkCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Runs on the UI thread via RunWorkerCompleted, the only place the text box receives
			// the worker's result.
			this.txtAvgTimeBetween.Text = this._avgButtonTime;
		}

		void _scanner_OnStartScan(IPScanner scanner)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new IPScanner.ScanStateChangeDelegate(_scanner_OnStartScan), scanner);
				return;
			}

			// A new scan starts from an empty list so addresses from an earlier scan are not
			// re-evaluated; the wait cursor stays until OnStopScan.
			this._aliveIps.Clear();

			this.LogEntry("Scanning has been started (This will take a moment)...");
			Application.UseWaitCursor = true;
		}

		void _scanner_OnAliveHostFound(IPScanner scanner, IPScanHostState host)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new IPScanner.AliveHostFoundDelegate(_scanner_OnAliveHostFound), scanner, host);
				return;
			}

			// Kept sorted so UpdateButtonIPAddresses visits hosts in string order.
			this._aliveIps.Add(host.Address.ToString());
			this._aliveIps.Sort();
		}

		void _scanner_OnStopScan(IPScanner scanner)
		{
			Application.UseWaitCursor = false;

			if (this.InvokeRequired)
			{
				this.BeginInvoke(new IPScanner.ScanStateChangeDelegate(_scanner_OnStopScan), scanner);
				return;
			}

			this.lblStatus.Text = "Pinging complete.";

			this.LogEntry("Scanning has completed.");
			this.LogEntry("Hosts found: " + this._scanner.AliveHosts.Count);

			lblStatus.Text = "Evaluating results...";
			// Matching is done only once the whole scan has stopped, using every host gathered
			// during it.
			UpdateButtonIPAddresses();
		}

		void _scanner_OnRestartScan(IPScanner scanner)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new IPScanner.ScanStateChangeDelegate(_scanner_OnRestartScan), scanner);
				return;
			}

			this.LogEntry("Scan pass has been finished.");

			this.LogEntry("Hosts found: " + this._scanner.AliveHosts.Count);

			this.LogEntry("Restarting Scan...");
		}

		void _scanner_OnScanProgressUpdate(IPScanner scanner, IPAddress currentAddress, ulong progress, ulong total)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new IPScanner.ScanProgressUpdateDelegate(_scanner_OnScanProgressUpdate), scanner, currentAddress, progress, total);
			}
		}

		private void RefreshDashList()
		{
			// With nothing selected yet, the first row is selected and becomes the current item;
			// the early return covers a grid whose current row could not be set.
			if (this.dgvButtons.Rows.Count > 0 && this._currentDashItem == null)
			{
				this.dgvButtons.Rows[0].Selected = true;
				this.dgvButtons.CurrentCell = this.dgvButtons.Rows[0].Cells[0];
				if (this.dgvButtons.CurrentRow == null) return;
				this._currentDashItem = (DashItem)this.dgvButtons.SelectedRows[0].DataBoundItem;
			}

			this.tsbBtnDelete.Enabled = this.dgvButtons.Rows.Count > 0;
			this.dgvButtons.Refresh();
			UpdateCurrentButtonFromRow();
		}

		private void UpdateButtonIPAddresses()
		{
			LogEntry("Rescanning for updated IP address...");

			int ipChanges = 0;

			foreach (string ip in this._aliveIps)
			{
				// Resolves each live host's MAC through SysProc and upper-cases it to match stored
				// MACs. Results shorter than 10 characters are treated as unresolved and skipped.
				var mac = SysProc.GetMacAddress(ip).ToUpper();
				if (mac.Length >= 10)
				{
					DashItem thisButton = _config.items.FirstOrDefault(d => d.macAddress == mac);
					if (thisButton != null && thisButton.macAddress == mac)
					{
						// Only existing buttons are updated; unknown devices are ignored, and
						// ipChanges counts matched hosts.
						thisButton.ipAddress = ip;
						ipChanges++;
					}
				}
			}

			this.lblStatus.Text = "Finished.";

			if (ipChanges == 0)
			{
				MessageBox.Show("No devices matching existing Amazon products found.\nIt's not uncommon for this to take several tries.  Please try again.",
					"No Existing Amazon Devices", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// Save then reload so the grid binds to the persisted list, then reselect the row.
			SaveConfig(false);
			LoadConfig();
			RefreshDashList();

			MessageBox.Show("Updated " + ipChanges + " button IP addresses.\nRepeat this for any additional buttons that are not responding.",
				"Updated IPs Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void ToggleRunningState(bool isRunning)
		{
			this._isRunning = isRunning;
			this.tsbStop.Enabled = isRunning;
			this.tsbStart.Enabled = !isRunning;
			this.tsbConfig.Enabled = !isRunning;

			this.grpButtons.Visible = !isRunning;
			this.grpButtonStats.Visible = !isRunning;

			if (isRunning)
			{
				// While running, the button grid and stats are hidden and the log takes their
				// place, anchored on all sides; 90 pixels of the form height are left for the tool
				// and status strips.
				grpLog.Location = grpButtons.Location;
				grpLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				this.grpLog.Height = Height - 90;
			}
			else
			{
				grpLog.Location = this._logGroupDefaultLocation;
				this.grpLog.Height = this._logGroupDefaultHeight;
				grpLog.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			}

			LogEntry(string.Format("Processing {0}", isRunning ? "Started." : "Stopped."));
			this.lblStatus.Text = string.Format("Processing {0}", isRunning ? "Started." : "Stopped.");
			this.Text = string.Format("DashRunner ({0})", this._isRunning ? "Running" : "Stopped");

			// Called on both start and stop. On stop, the loop makes one pass in which every item
			// is skipped, then exits because _isRunning is false.
			WatchForButton();
		}

		private async void WatchForButton()
		{
			// Polling loop on the UI thread: each pass pings every eligible button in turn,
			// waiting for each reply, then pauses 100 ms. Disabled buttons, virtual buttons (the
			// 00-00-00-00- MAC prefix) and buttons still inside their ignoreUntil window are
			// skipped.
			do
			{
				Ping p = new Ping();
				p.PingCompleted += new PingCompletedEventHandler(ping_Complete);

				foreach (DashItem di in _config.items)
				{
					if (!this._isRunning || !di.enabled || di.macAddress.StartsWith("00-00-00-00-") || DateTime.Now < di.ignoreUntil)
						continue;

					// PingAndUpdateNodeAsync reads the button from this field rather than a
					// parameter, so it is set immediately before each awaited ping.
					this._processingItem = di;
					await PingAndUpdateNodeAsync(p);
				}
				p.Dispose();
				await Task.Delay(100);

			} while (this._isRunning == true);
		}

		private void LogEntry(string entry)
		{
			// Appends to the on-screen activity log only; button press history is written
			// separately by RunActionSequence.
			this.txtLog.AppendText(string.Format("{0:yyyy-MM-dd hh:mm:ss}: {1}{2}", DateTime.Now, entry, Environment.NewLine));
		}

		private void SaveConfig(bool verbose)
		{
			if (verbose)
				this.lblStatus.Text = "Saving configuration...";

			try
			{
				// Failures are reported to the user instead of thrown, so callers carry on with
				// the in-memory config.
				_config.SaveConfig();
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format("Error saving configuration.\n{0}", ex.Message), "Save Error",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.lblStatus.Text = "Error saving configuration...";
			}
		}

		private void LoadConfig()
		{
			lblStatus.Text = "Loading configuration...";
			// Deserialization replaces _config completely, so the runtime-only data directory is
			// saved here and restored afterwards, and the config file path is rebuilt from it.
			string tmpLocalDataDirectory = _config.dataDirectory;
			if (dgvButtons.Rows.Count > 0 && _currentDashItem == null)
				_currentDashItem = (DashItem)dgvButtons.SelectedRows[0].DataBoundItem;

			_config.items.Clear();
			// On first run there is no file yet, so the current (empty) config is written first
			// and the deserialize below always has something to open.
			if (!File.Exists(_config.configFile))
				_config.SaveConfig();

			XmlSerializer xSer = new XmlSerializer(typeof(Config));
			using (FileStream xStream = new FileStream(_config.configFile, FileMode.Open))
				_config = (Config)xSer.Deserialize(xStream);
			_config.dataDirectory = tmpLocalDataDirectory;
			_config.configFile = _config.dataDirectory + "config.xml";

			_config.LoadCleanup();

			lblStatus.Text = "Configuration loaded...";

			// Clearing DataSource first forces the grid to drop its binding to the old list before
			// binding to the new instance.
			dgvButtons.DataSource = null;
			dgvButtons.Refresh();
			dgvButtons.DataSource = _config.items;
			RefreshDashList();
		}

		private void RevertChanges()
		{
			// After LoadConfig this reference points into the discarded config, which is why
			// SetCurrentRow matches by MAC address instead of by object.
			DashItem activeItem = _currentDashItem;

			LoadConfig();
			dgvButtons.Refresh();
			SetCurrentRow(activeItem);
			FlagAsChanged(false);
		}

		private void FlagAsChanged(bool isChanged)
		{
			this._changesMade = isChanged;
			// Processing cannot be started while unsaved changes are flagged.
			this.tsbStart.Enabled = !isChanged;
		}

		private void SetCurrentRow(DashItem di)
		{
			// Compares the grid's MAC column text with the item's MAC; when no row matches, only
			// the stats panel is refreshed.
			DataGridViewRow macMatch = dgvButtons.Rows.Cast<DataGridViewRow>()
				.Where(r => r.Cells["macAddressDataGridViewTextBoxColumn"].Value.ToString().Equals(di.macAddress))
			    .FirstOrDefault();

			if (macMatch == null)
			{
				UpdateCurrentButtonFromRow();
				return;
			}
			
			macMatch.Selected = true;
		}

		private void UpdateCurrentButtonFromRow()
		{
			this.txtAvgTimeBetween.Text = "";
			if (dgvButtons.CurrentRow == null)
			{
				this.txtBSLastPress.Text = "";
				this.txtTotalPresses.Text = "";
				return;
			}

			// Shows where the button sits in its multi-press cycle, e.g. "2 of 3", together with
			// its lifetime press count.
			this.txtBSLastPress.Text = string.Format("{0} of {1}",_currentDashItem.lastPressNumber, _currentDashItem.maxPressesChecked);
			this.txtTotalPresses.Text = this._currentDashItem.timesPressed.ToString();

			if (File.Exists(this._currentDashItem.logFile))
			{
				// A new worker is created for every row change; the average is filled in later by
				// bwAvgTime_WorkCompleted.
				this.bwAvgTime = new BackgroundWorker();
				this.bwAvgTime.WorkerReportsProgress = false;
				this.bwAvgTime.WorkerSupportsCancellation = true;
				this.bwAvgTime.DoWork += new DoWorkEventHandler(bwAvgTime_DoWork);
				this.bwAvgTime.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwAvgTime_WorkCompleted);
				this.bwAvgTime.RunWorkerAsync();
			}
			Application.DoEvents();
		}

		void ping_Complete(object sender, PingCompletedEventArgs e)
		{
		}

		private async Task PingAndUpdateNodeAsync(Ping ping)
		{
			// 500 ms timeout. A successful reply counts as a press only after the responding MAC
			// is confirmed and the debounce checks below pass.
			PingReply pr = await ping.SendPingAsync(IPAddress.Parse(_processingItem.ipAddress), 500, buffer, options);
			if (pr.Status == IPStatus.Success)
			{
				DateTime dtHit = DateTime.Now;
				
				// Guards against another device now holding the button's IP address; the button is
				// muted for 10 seconds so the log is not flooded on every pass.
				if (this._processingItem.macAddress !=
				    SysProc.GetMacAddress(this._processingItem.ipAddress).ToUpper())
				{
					LogEntry(string.Format(
						"IP Address {0} does not resolve to button MAC address {1}.Please use 'Refresh Button IPs' to resolve.",
						this._processingItem.ipAddress, this._processingItem.macAddress));
					this._processingItem.ignoreUntil = dtHit.AddSeconds(10);
					return;
				}

				// Built from lastPress before RegisterPress runs. With ignoreMinutes 1,
				// ignoreSeconds 30 and a last press at 10:00:00, the cutoff is 10:01:30, so a
				// reply at 10:01:00 is ignored.
				DateTime ignoreThis = this._processingItem.lastPress
					.AddMinutes(this._processingItem.ignoreMinutes)
					.AddSeconds(this._processingItem.ignoreSeconds);

				if (this._processingItem.ignoreMinutes > 0 || this._processingItem.ignoreSeconds > 0)
				{
					if (dtHit <= ignoreThis)
					{
						LogEntry(string.Format("Pressed {0} but ignoring due to subsequent press before {1:hh:mm:ss}.",
							this._processingItem.name, ignoreThis));
						this._processingItem.ignoreUntil = dtHit.AddSeconds(10);
						return;
					}
				}

				// RegisterPress updates the press counters that the log lines and
				// RunActionSequence's press-number filter rely on.
				this._processingItem.RegisterPress(dtHit);

				if (this._processingItem.maxPressesChecked > 1)
					LogEntry(string.Format("Pressed {0}, (Press number {1} of {2})", this._processingItem.name,
						this._processingItem.lastPressNumber, this._processingItem.maxPressesChecked));
				else
					LogEntry(string.Format("Pressed {0}", this._processingItem.name));

				if (this._processingItem.playSoundOnPress)
					SystemSounds.Beep.Play();

				// Called without await (it is async void), so any Pause inside a sequence does not
				// hold up polling of the other buttons.
				RunActionSequence(this._processingItem, false);

				// Mutes this button for 5 seconds so the same press is not counted again on the
				// next polling pass.
				this._processingItem.ignoreUntil = dtHit.AddSeconds(5);
			}
		}

		private async void RunActionSequence(DashItem di, bool asTest)
		{
			if (!asTest)
			{
				// Only real presses are logged to the button's history file, in the timestamp
				// format bwAvgTime_DoWork parses; write errors are ignored.
				try
				{
					File.AppendAllText(di.logFile, string.Format("{0:yyyy-MM-dd HH:mm:ss} Press {1} of {2}{3}",
						DateTime.Now, di.lastPressNumber, di.maxPressesChecked, Environment.NewLine));
				}
				catch (Exception) { }
			}

			foreach (var action in di.actions)
			{
				// Multi-press buttons run only the actions assigned to the current press number,
				// e.g. on press 2 of 3 only actions with fireOnPress 2 run.
				if (action.fireOnPress != di.lastPressNumber)
					continue;

				// startHour and endHour are converted to DateTime values and compared with the
				// press time; presses outside that window skip the action.
				if (di.lastPress < Convert.ToDateTime(action.startHour) || di.lastPress > Convert.ToDateTime(action.endHour))
				{
					LogEntry("(Skipping action due to inactive period.)");
					continue;
				}

				switch (action.actionType)
				{
					case ("REST Request"):
						LogEntry(string.Format("REST Request {0} ...", action.description));

						try
						{
							// Exceptions are logged, then lastError or the HTTP status from the
							// request object is logged as well.
							action.restReq.GetResponse();
						}
						catch (Exception ex)
						{
							LogEntry(ex.Message);
						}

						if (action.restReq.lastError.Length > 0)
							LogEntry(action.restReq.lastError);
						else
							LogEntry(string.Format("{0} {1}", action.restReq.responseStatusCode, action.restReq.responseStatusDescription));
						break;

					case ("IFTTT Trigger"):
						LogEntry(string.Format("IFTTT Trigger {0} {1} {2} {3}", action.iftttEvent, action.iftttValue1, action.iftttValue2, action.iftttValue3));
						_config.iftttMakerChannel.Trigger(action.iftttEvent, action.iftttValue1, action.iftttValue2, action.iftttValue3);
						LogEntry(_config.iftttMakerChannel.lastResponse);
						break;

					case ("Run a Program"):
						LogEntry(string.Format("Running {0} ...", action.actCommand));
						try
						{
							SysProc.CommandAction(action); 
						}
						catch (Exception ex)
						{
							LogEntry(ex.Message);
						}
						break;

					case ("Blue Iris"):
						LogEntry("Blue Iris command...");
						// Each Blue Iris action logs in again; an empty sessionId after Login is
						// treated as a failed login.
						if (!_config.blueIris.Login() || _config.blueIris.sessionId.Length == 0)
						{
							LogEntry("Blue Iris login failed.");
							break;
						}

						if (action.biCommand == "Set Profile")
							_config.blueIris.Command("status", "profile", _config.blueIris.profiles.FindIndex(x => x.StartsWith(action.biItemId)).ToString(), true);
						else if (action.biCommand == "Trigger Camera")
							_config.blueIris.Command("trigger", "camera", action.biItemId, true);
						else if (action.biCommand == "Set Schedule" && action.biItemId.Length > 0)
							_config.blueIris.Command("status", "schedule", string.Format("\"{0}\"", action.biItemId), true);

						break;

					case ("Nest Thermostat"):
						LogEntry("Setting Nest Thermostat...");
						if (action.nestState == "Set Target Temperature")
							_config.nestThermostat.SetTargetTemperature(action.nestTargetTemp, action.nestTargetTempHigh);
						else
							_config.nestThermostat.SetAwayState(action.nestState == "Away");
						LogEntry("Nest Response: " + _config.nestThermostat.lastResponse);
						break;

					case ("WeMo Switch"):
						LogEntry(string.Format("Turning WeMo switch {0}", action.wemoState));
						if (action.wemoState == "Toggle")
							_config.wemoSwitch.GetStatus();
						// "On" sends "1", "Off" sends "0". "Toggle" first reads the switch state,
						// then sends "1" if binaryState is "0" and "0" otherwise.
						_config.wemoSwitch.SetState(action.wemoState == "On" || (action.wemoState == "Toggle" && _config.wemoSwitch.binaryState == "0") ? "1" : "0");
						break;

					case ("Hue Lighting"):
						LogEntry("Setting Hue Lighting...");
						_config.hueBridge.HueCommand(action);
						break;

					case ("Pause"):
						LogEntry(string.Format("Pausing for {0} seconds...", action.pauseSeconds));
						// pauseSeconds are converted to milliseconds; awaiting delays only the
						// remaining actions of this sequence.
						await Task.Delay(1000 * action.pauseSeconds);
						break;
				}
			}

			if (di.actions.Count > 1)
				LogEntry("Sequence complete.");
		}

		private void DashButtonTest()
		{
			if (dgvButtons.CurrentRow == null) return;

			DashItem di = (DashItem)dgvButtons.SelectedRows[0].DataBoundItem;
			if (di == null) return;

			if (MessageBox.Show(string.Format("Simulate Push of button {0}?", di.name),
				"Test Run Button", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

			LogEntry(string.Format("Testing {0}", di.name));
			// A test press goes through RegisterPress like a real one, so counters and press
			// numbers advance, but RunActionSequence with asTest true writes nothing to the button
			// log.
			di.RegisterPress(DateTime.Now);
			if (di.maxPressesChecked > 1)
				LogEntry(string.Format("Pressed {0}, (Press number {1} of {2})", di.name, di.lastPressNumber, di.maxPressesChecked));
			else
				LogEntry(string.Format("Pressed {0}", di.name));

			RunActionSequence(di, true);
		}

		private void DashButtonFindNewIpAddresses()
		{
			// Unlike tsbStart_Click, enabled virtual buttons count here.
			if (_config.items.Where(i => i.enabled).Count() == 0)
			{
				MessageBox.Show("Please add /enable at least one Dash Button.", "No Active Dash Buttons", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			if (MessageBox.Show("If your buttons are no longer responding and there is not a MAC reservation for their IP address it may have changed.\n\n" +
				"This function will try and locate existing buttons that may have been given a new IP address.\n\n" +
				"The process is the same as adding a new button. Immediately after clicking 'OK', press the Dash button while the scan is running.",
				"Update Button IP Addresses", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
				return;

			lblStatus.Text = "Pinging all local IPs (This may make a minute or two)...";

			var localIp = SysProc.GetLocalIPAddress();
			// Scans the local /24: a local address w.x.y.z gives a range from w.x.y.1 to
			// w.x.y.255. Results arrive through the scanner events, ending in
			// UpdateButtonIPAddresses.
			String[] ipParts = localIp.Split('.');
			String ipBase = String.Format("{0}.{1}.{2}.", ipParts[0], ipParts[1], ipParts[2]);
			this._scanner.Start(new IPScanRange(IPAddress.Parse(String.Format("{0}1", ipBase)), IPAddress.Parse(String.Format("{0}255", ipBase))));
		}

		private void DashButtonAddVirtual()
		{
			if (MessageBox.Show("You can add a 'Virtual Button' in place of a physical Amazon Dash button for use in testing the software before actually purchasing one (or several).\n\n" +
				"It can be used with the 'Test Run Action' option but it will be excluded from normal button processing.",
				"Add Virtual Button", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel) return;

			// The 00-00-00-00- prefix marks the button as virtual, which WatchForButton and
			// tsbStart_Click use to exclude it; the last two octets are random hex characters
			// taken from two GUIDs.
			string new_mac = string.Format("00-00-00-00-{0}-{1}", Guid.NewGuid().ToString().Substring(0, 2), Guid.NewGuid().ToString().Substring(0, 2));

			DashItem newDItem = new DashItem()
			{
				ipAddress = "127.0.0.1",
				macAddress = new_mac,
				name = "Virtual Button"
			};

			// Log file name is the data directory plus ButtonLog_ plus the MAC without dashes,
			// matching the naming used in DashButtonAddWiz.
			newDItem.logFile = string.Format("{0}ButtonLog_{1}.txt", _config.dataDirectory, newDItem.macAddress.Replace("-", ""));

			newDItem.actions.Add(new DashAction()
			{
				seq = 1,
				description = "Example",
				actionType = "Run a Program",
				actCommand = "notepad.exe"
			});

			_config.items.Add(newDItem);

			SaveConfig(false);
			LoadConfig();
			RefreshDashList();
		}

		private void EditButton()
		{
			// Sequences are renumbered before editing. The dialog edits the shared _config and
			// item in place, so declining to save must reload from disk through RevertChanges to
			// discard those edits.
			this._currentDashItem.RenumberSequences();
			ButtonEdit be = new ButtonEdit(this._currentDashItem);
			be._smsGateways = this._smsGateways;
			be._config = _config;
			be.ShowDialog();
			
			if (be._changesMade)
				SaveConfig(true);
			else
				RevertChanges();
		}

		private void DashButtonRemove()
		{
			if (dgvButtons.CurrentRow == null) return;

			DashItem di = (DashItem)dgvButtons.SelectedRows[0].DataBoundItem;
			if (di == null) return;

			if (MessageBox.Show(string.Format("Remove button {0}?", di.name),
				"Remove Button", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

			_config.items.Remove(di);
			SaveConfig(true);
			LoadConfig();
			RefreshDashList();
		}

		private void DashButtonAddWiz()
		{
			WizDashButton wd = new WizDashButton(_config.items);
			wd.ShowDialog();
			// The wizard leaves _dashIp empty when no button was found or the user cancelled.
			if (wd._dashIp.Length == 0)
				return;

			DashItem newDItem = new DashItem(wd._dashMac)
			{
				name = "Dash " + wd._dashMac,
				ipAddress = wd._dashIp
			};

			newDItem.actions.Add(new DashAction()
			{
				seq = 1,
				description = "Example",
				actionType = "Run a Program",
				actCommand = "notepad.exe"
			});

			newDItem.logFile = string.Format("{0}ButtonLog_{1}.txt", _config.dataDirectory, newDItem.macAddress.Replace("-", ""));

			_config.items.Add(newDItem);

			SaveConfig(false);
			// LoadConfig already rebinds the grid and calls RefreshDashList.
			LoadConfig();
		}

		private void NestSetup()
		{
			WizNest wn = new WizNest();
			wn.ShowDialog();
			// A changed authState means the wizard finished an authorization, so its Nest object
			// replaces the configured one.
			if (wn._nest.authState != _config.nestThermostat.authState)
			{
				_config.nestThermostat = wn._nest;
				SaveConfig(false);
			}
		}

		private void WeMoSetup()
		{
			WizDash wd = new WizDash();
			wd.ShowDialog();
			string newIp = wd._wemoIp;
			// The IP address is read before the wizard is disposed; only a different address is
			// saved.
			wd.Dispose();

			if (newIp != _config.wemoSwitch.ipAddress)
			{
				_config.wemoSwitch.ipAddress = newIp;
				SaveConfig(false);
			}
		}

		private void HueSetup()
		{
			WizHue wh = new WizHue();
			wh.ShowDialog();
			if (wh._hueUserKey != _config.hueBridge.hueUser)
			{
				_config.hueBridge.hueUser = wh._hueUserKey;
				_config.hueBridge.hueBridgeIp = wh._hueBridgeIP;
				SaveConfig(false);
				// Rebuilds the Hue light, group and scene lists with the new credentials.
				this.bwUpdateSystemInfo.RunWorkerAsync();
			}
		}

		private void tsbStart_Click(object sender, EventArgs e)
		{
			// At least one enabled physical button is required, since virtual buttons are never
			// polled.
			if (_config.items.Where(i => i.enabled && !i.macAddress.StartsWith("00-00-00-00-")).Count() == 0)
			{
				MessageBox.Show("Please add /enable at least one Dash Button.", "No Active Dash Buttons", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			this._testRunning = false;
			ToggleRunningState(true);
		}

		private void tsbStop_Click(object sender, EventArgs e)
		{
			ToggleRunningState(false);
			// Persists the press counts and timestamps gathered while running.
			SaveConfig(false);
			RefreshDashList();
		}

		private void dgvButtons_RowEnter_1(object sender, DataGridViewCellEventArgs e)
		{
			if (this.dgvButtons.CurrentCell == null)
				return;

			// Keeps _currentDashItem in step with the grid so the stats, edit and log actions work
			// on the highlighted button.
			this._currentDashItem = (DashItem)this.dgvButtons.Rows[e.RowIndex].DataBoundItem;
			UpdateCurrentButtonFromRow();
		}

		private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Restores from the tray; Form1_Resize then hides the tray icon once the state is
			// Normal.
			ShowInTaskbar = true;
			Show();
			WindowState = FormWindowState.Normal;
		}

		private void tsbHelp_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start("http://help.example/how-to/");
		}

		private void tsbBtnAdd_Click(object sender, EventArgs e)
		{
			DashButtonAddWiz();
		}

		private void tsbBtnDelete_Click(object sender, EventArgs e)
		{
			DashButtonRemove();
		}

		private void tsbBtnTest_Click(object sender, EventArgs e)
		{
			DashButtonTest();
		}

		private void tsbBtnAddVirt_Click(object sender, EventArgs e)
		{
			DashButtonAddVirtual();
		}

		private void tsbBtnRefreshIPs_Click(object sender, EventArgs e)
		{
			DashButtonFindNewIpAddresses();
		}

		private void tsbUpdate_Click(object sender, EventArgs e)
		{
			lblStatus.Text = "Downloading release notes...";
			bool gotNotesFile = false;
			try
			{
				using (var wc = new WebClient())
				{
					// Release notes are saved into the data directory and shown before the user is
					// asked to install.
					wc.DownloadFile("https://downloads.example/releasenotes.txt", _config.dataDirectory + "releasenotes.txt");
					gotNotesFile = true;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Problem downloading release notes. " + ex.Message, "Update Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
				gotNotesFile = false;
			}

			if (!gotNotesFile) return;

			lblStatus.Text =  "";
			string releaseNotesHtml = File.ReadAllText(_config.dataDirectory + "releasenotes.txt");
			LogViewer lv = new LogViewer(releaseNotesHtml);
			lv.ShowDialog();

			if (MessageBox.Show("Download and install new update?", "Update", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1) == DialogResult.No)
				return;

			LogEntry("Downloading update...");
			this.UseWaitCursor = true;

			var fileGuid = Guid.NewGuid();
			var fileUrl = "https://downloads.example/drupdate.zip";
			// The zip and the extraction folder get GUID names under the temp path; the zip is
			// deleted once extraction is done or has failed.
			var fileNameZip = String.Format("{0}{1}.zip", Path.GetTempPath(), fileGuid);
			try
			{
				using (var wc = new WebClient())
				{
					wc.DownloadFile(fileUrl, fileNameZip);
					gotNotesFile = true;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Problem downloading release notes. " + ex.Message, "Update Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
				gotNotesFile = false;
			}

			if (!File.Exists(fileNameZip))
			{
				MessageBox.Show("Problem downloading update.", "Update Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.UseWaitCursor = false;
				return;
			}

			LogEntry("Preparing update...");

			var fileNameExtract = String.Format("{0}{1}", Path.GetTempPath(), Guid.NewGuid());
			try
			{
				Directory.CreateDirectory(fileNameExtract);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Problem preparing update. " + ex.Message, "Update Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.UseWaitCursor = false;
				return;
			}

			LogEntry("Extracting downloaded files...");
			try
			{
				ZipFile.ExtractToDirectory(fileNameZip, fileNameExtract);
				gotNotesFile = true;
			}
			catch (Exception ex)
			{
				MessageBox.Show("Problem extracting update.\n" + ex.Message, "Update Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
				gotNotesFile = false;
			}

			if (!gotNotesFile)
			{
				try
				{
					File.Delete(fileNameZip);
				}
				catch (Exception) { }

				this.UseWaitCursor = false;
				return;
			}

			try
			{
				File.Delete(fileNameZip);
			}
			catch (Exception) { }

			LogEntry("Installing update...");

			killProc.StartInfo.FileName = string.Format("{0}AppAutoUpdater.exe", AppDomain.CurrentDomain.BaseDirectory);
			// Passes the extracted folder, the install folder, this executable's path and the app
			// name. With BaseDirectory ending in a backslash, the added backslash doubles it
			// before the closing quote, so standard Windows argument parsing still closes the
			// quote and keeps one trailing backslash.
			killProc.StartInfo.Arguments = string.Format("\"{0}\" \"{1}\\\" \"{2}\" \"DashRunner\"",
				fileNameExtract,
				AppDomain.CurrentDomain.BaseDirectory.Replace('/', '\\'),
				Application.ExecutablePath);

			// The "runas" verb requests elevation for the updater. If the launch fails, the app
			// stays open and the wait cursor is cleared.
			killProc.StartInfo.Verb = "runas";
			try
			{
				killProc.Start();
				killApp = true;
			}
			catch (Exception ex)
			{
				MessageBox.Show("Problem updating program!" + Environment.NewLine + ex.Message, "Update Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.UseWaitCursor = false;
				return;
			}

			// Disposing the main form closes the app so the updater can replace its files.
			Dispose();
		}

		private void tsbEditButton_Click(object sender, EventArgs e)
		{
			this.EditButton();
		}
		
		private void generalToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ConfigGeneral cg = new ConfigGeneral(_config);
			cg.ShowDialog();
		}

		private void iFTTTSetupToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ConfigIFTTT ci = new ConfigIFTTT(_config);
			ci.ShowDialog();
		}

		private void weMoSetupToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// WeMo, Nest and Hue open their setup wizard when they are not yet configured, and
			// their settings dialog otherwise.
			if (_config.wemoSwitch.ipAddress.Length == 0)
			{
				this.WeMoSetup();
				return;
			}

			ConfigWeMo cwm = new ConfigWeMo(_config);
			cwm.ShowDialog();
		}

		private void nestSetupToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (_config.nestThermostat.authState.Length == 0)
			{
				NestSetup();
				return;
			}

			ConfigNest cn = new ConfigNest(_config);
			cn.ShowDialog();
		}

		private void blueIrisSetupToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ConfigBlueIris cbi = new ConfigBlueIris(_config);
			cbi.ShowDialog();
		}

		private void hueLightingSetupToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (_config.hueBridge.hueBridgeIp.Length == 0)
			{
				HueSetup();
				return;
			}
			ConfigHue ch = new ConfigHue(_config);
			ch.ShowDialog();
		}

		private void tsbAutoStartCancel_Click(object sender, EventArgs e)
		{
			this.lblStatus.Text = "Auto-start cancelled.";
			this.tsbAutoStartCancel.Visible = false;
			this.tmrAutoStart.Enabled = false;
		}

		private void dgvButtons_DoubleClick(object sender, EventArgs e)
		{
			this.EditButton();
		}

		private void btnDILog_Click(object sender, EventArgs e)
		{
			// Shows the selected button's press history, which only exists after at least one real
			// press.
			if (!File.Exists(_currentDashItem.logFile))
			{
				MessageBox.Show("No log activity yet.", "No Log Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			string tmpTxt = File.ReadAllText(_currentDashItem.logFile);
			LogViewer lv = new LogViewer(tmpTxt);
			lv.Text = string.Format("Log for {0}", _currentDashItem.name);
			lv.ShowDialog();
		}
	}
}
