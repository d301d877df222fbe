namespace DashRunner
{
	partial class Form1
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle alternatingCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle columnHeaderCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle rowHeaderCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.txtLog = new System.Windows.Forms.TextBox();
			this.grpLog = new System.Windows.Forms.GroupBox();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tsbAutoStartCancel = new System.Windows.Forms.ToolStripButton();
			this.tsbStart = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbStop = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbConfig = new System.Windows.Forms.ToolStripDropDownButton();
			this.generalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.blueIrisSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.hueLightingSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.iFTTTSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.nestSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.weMoSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tsSepSave = new System.Windows.Forms.ToolStripSeparator();
			this.tsbHelp = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbUpdate = new System.Windows.Forms.ToolStripButton();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.grpButtons = new System.Windows.Forms.GroupBox();
			this.toolStrip2 = new System.Windows.Forms.ToolStrip();
			this.tsbBtnAdd = new System.Windows.Forms.ToolStripButton();
			this.tsbEditButton = new System.Windows.Forms.ToolStripButton();
			this.tsbBtnDelete = new System.Windows.Forms.ToolStripButton();
			this.tsbBtnTest = new System.Windows.Forms.ToolStripButton();
			this.tsbBtnAddVirt = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbBtnRefreshIPs = new System.Windows.Forms.ToolStripButton();
			this.dgvButtons = new System.Windows.Forms.DataGridView();
			this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ipAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.macAddressDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.lastPress = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.enabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.dashItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.tmrAutoStart = new System.Windows.Forms.Timer(this.components);
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.actionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.grpButtonStats = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtAvgTimeBetween = new System.Windows.Forms.TextBox();
			this.btnDILog = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.txtTotalPresses = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtBSLastPress = new System.Windows.Forms.TextBox();
			this.hueItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.grpLog.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.grpButtons.SuspendLayout();
			this.toolStrip2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvButtons)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dashItemBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.actionsBindingSource)).BeginInit();
			this.grpButtonStats.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.hueItemBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// txtLog
			// 
			this.txtLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtLog.BackColor = System.Drawing.Color.White;
			this.txtLog.Location = new System.Drawing.Point(3, 14);
			this.txtLog.Multiline = true;
			this.txtLog.Name = "txtLog";
			this.txtLog.ReadOnly = true;
			this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtLog.Size = new System.Drawing.Size(811, 90);
			this.txtLog.TabIndex = 0;
			// 
			// grpLog
			// 
			this.grpLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grpLog.Controls.Add(this.txtLog);
			this.grpLog.Location = new System.Drawing.Point(6, 408);
			this.grpLog.Name = "grpLog";
			this.grpLog.Size = new System.Drawing.Size(817, 110);
			this.grpLog.TabIndex = 8;
			this.grpLog.TabStop = false;
			this.grpLog.Text = "Activity Log";
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsbAutoStartCancel,
			this.tsbStart,
			this.toolStripSeparator1,
			this.tsbStop,
			this.toolStripSeparator2,
			this.tsbConfig,
			this.tsSepSave,
			this.tsbHelp,
			this.toolStripSeparator3,
			this.tsbUpdate});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(827, 25);
			this.toolStrip1.TabIndex = 9;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// tsbAutoStartCancel
			// 
			this.tsbAutoStartCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.tsbAutoStartCancel.Image = global::DashRunner.Properties.Resources.stop;
			this.tsbAutoStartCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAutoStartCancel.Name = "tsbAutoStartCancel";
			this.tsbAutoStartCancel.Size = new System.Drawing.Size(157, 22);
			this.tsbAutoStartCancel.Text = "<< Cancel Auto Start >>";
			this.tsbAutoStartCancel.Click += new System.EventHandler(this.tsbAutoStartCancel_Click);
			// 
			// tsbStart
			// 
			this.tsbStart.Image = global::DashRunner.Properties.Resources.media_play_green;
			this.tsbStart.Name = "tsbStart";
			this.tsbStart.Size = new System.Drawing.Size(111, 22);
			this.tsbStart.Text = "Start Processing";
			this.tsbStart.Click += new System.EventHandler(this.tsbStart_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbStop
			// 
			this.tsbStop.Enabled = false;
			this.tsbStop.Image = global::DashRunner.Properties.Resources.media_stop_red;
			this.tsbStop.Name = "tsbStop";
			this.tsbStop.Size = new System.Drawing.Size(111, 22);
			this.tsbStop.Text = "Stop Processing";
			this.tsbStop.Click += new System.EventHandler(this.tsbStop_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbConfig
			// 
			this.tsbConfig.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.generalToolStripMenuItem,
			this.blueIrisSetupToolStripMenuItem,
			this.hueLightingSetupToolStripMenuItem,
			this.iFTTTSetupToolStripMenuItem,
			this.nestSetupToolStripMenuItem,
			this.weMoSetupToolStripMenuItem});
			this.tsbConfig.Image = global::DashRunner.Properties.Resources.cog;
			this.tsbConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbConfig.Name = "tsbConfig";
			this.tsbConfig.Size = new System.Drawing.Size(72, 22);
			this.tsbConfig.Text = "Config";
			// 
			// generalToolStripMenuItem
			// 
			this.generalToolStripMenuItem.Image = global::DashRunner.Properties.Resources.application;
			this.generalToolStripMenuItem.Name = "generalToolStripMenuItem";
			this.generalToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
			this.generalToolStripMenuItem.Text = "General";
			this.generalToolStripMenuItem.Click += new System.EventHandler(this.generalToolStripMenuItem_Click);
			// 
			// blueIrisSetupToolStripMenuItem
			// 
			this.blueIrisSetupToolStripMenuItem.Image = global::DashRunner.Properties.Resources.camera_lens;
			this.blueIrisSetupToolStripMenuItem.Name = "blueIrisSetupToolStripMenuItem";
			this.blueIrisSetupToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
			this.blueIrisSetupToolStripMenuItem.Text = "Blue Iris Setup";
			this.blueIrisSetupToolStripMenuItem.Click += new System.EventHandler(this.blueIrisSetupToolStripMenuItem_Click);
			// 
			// hueLightingSetupToolStripMenuItem
			// 
			this.hueLightingSetupToolStripMenuItem.Image = global::DashRunner.Properties.Resources.lightbulb;
			this.hueLightingSetupToolStripMenuItem.Name = "hueLightingSetupToolStripMenuItem";
			this.hueLightingSetupToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
			this.hueLightingSetupToolStripMenuItem.Text = "Hue Lighting Setup";
			this.hueLightingSetupToolStripMenuItem.Click += new System.EventHandler(this.hueLightingSetupToolStripMenuItem_Click);
			// 
			// iFTTTSetupToolStripMenuItem
			// 
			this.iFTTTSetupToolStripMenuItem.Image = global::DashRunner.Properties.Resources.ifttt_logo;
			this.iFTTTSetupToolStripMenuItem.Name = "iFTTTSetupToolStripMenuItem";
			this.iFTTTSetupToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
			this.iFTTTSetupToolStripMenuItem.Text = "IFTTT Setup";
			this.iFTTTSetupToolStripMenuItem.Click += new System.EventHandler(this.iFTTTSetupToolStripMenuItem_Click);
			// 
			// nestSetupToolStripMenuItem
			// 
			this.nestSetupToolStripMenuItem.Image = global::DashRunner.Properties.Resources.nest;
			this.nestSetupToolStripMenuItem.Name = "nestSetupToolStripMenuItem";
			this.nestSetupToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
			this.nestSetupToolStripMenuItem.Text = "Nest Setup";
			this.nestSetupToolStripMenuItem.Click += new System.EventHandler(this.nestSetupToolStripMenuItem_Click);
			// 
			// weMoSetupToolStripMenuItem
			// 
			this.weMoSetupToolStripMenuItem.Image = global::DashRunner.Properties.Resources.wemologo;
			this.weMoSetupToolStripMenuItem.Name = "weMoSetupToolStripMenuItem";
			this.weMoSetupToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
			this.weMoSetupToolStripMenuItem.Text = "WeMo Setup";
			this.weMoSetupToolStripMenuItem.Click += new System.EventHandler(this.weMoSetupToolStripMenuItem_Click);
			// 
			// tsSepSave
			// 
			this.tsSepSave.Name = "tsSepSave";
			this.tsSepSave.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbHelp
			// 
			this.tsbHelp.Image = global::DashRunner.Properties.Resources.help;
			this.tsbHelp.Name = "tsbHelp";
			this.tsbHelp.Size = new System.Drawing.Size(52, 22);
			this.tsbHelp.Text = "Help";
			this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbUpdate
			// 
			this.tsbUpdate.Image = global::DashRunner.Properties.Resources.star_yellow1;
			this.tsbUpdate.Name = "tsbUpdate";
			this.tsbUpdate.Size = new System.Drawing.Size(116, 22);
			this.tsbUpdate.Text = "Update Available";
			this.tsbUpdate.Click += new System.EventHandler(this.tsbUpdate_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.lblStatus});
			this.statusStrip1.Location = new System.Drawing.Point(0, 521);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(827, 22);
			this.statusStrip1.TabIndex = 10;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// lblStatus
			// 
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(129, 17);
			this.lblStatus.Text = "Configuration loaded...";
			// 
			// grpButtons
			// 
			this.grpButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grpButtons.Controls.Add(this.toolStrip2);
			this.grpButtons.Controls.Add(this.dgvButtons);
			this.grpButtons.Location = new System.Drawing.Point(6, 28);
			this.grpButtons.Name = "grpButtons";
			this.grpButtons.Size = new System.Drawing.Size(817, 262);
			this.grpButtons.TabIndex = 17;
			this.grpButtons.TabStop = false;
			this.grpButtons.Text = "Dash Buttons";
			// 
			// toolStrip2
			// 
			this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsbBtnAdd,
			this.tsbEditButton,
			this.tsbBtnDelete,
			this.tsbBtnTest,
			this.tsbBtnAddVirt,
			this.toolStripSeparator4,
			this.tsbBtnRefreshIPs});
			this.toolStrip2.Location = new System.Drawing.Point(3, 16);
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.Size = new System.Drawing.Size(811, 25);
			this.toolStrip2.TabIndex = 18;
			this.toolStrip2.Text = "toolStrip2";
			// 
			// tsbBtnAdd
			// 
			this.tsbBtnAdd.Image = global::DashRunner.Properties.Resources.add2;
			this.tsbBtnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbBtnAdd.Name = "tsbBtnAdd";
			this.tsbBtnAdd.Size = new System.Drawing.Size(90, 22);
			this.tsbBtnAdd.Text = "New Button";
			this.tsbBtnAdd.Click += new System.EventHandler(this.tsbBtnAdd_Click);
			// 
			// tsbEditButton
			// 
			this.tsbEditButton.Image = global::DashRunner.Properties.Resources.tab_edit;
			this.tsbEditButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbEditButton.Name = "tsbEditButton";
			this.tsbEditButton.Size = new System.Drawing.Size(86, 22);
			this.tsbEditButton.Text = "Edit Button";
			this.tsbEditButton.Click += new System.EventHandler(this.tsbEditButton_Click);
			// 
			// tsbBtnDelete
			// 
			this.tsbBtnDelete.Image = global::DashRunner.Properties.Resources.delete2;
			this.tsbBtnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbBtnDelete.Name = "tsbBtnDelete";
			this.tsbBtnDelete.Size = new System.Drawing.Size(109, 22);
			this.tsbBtnDelete.Text = "Remove Button";
			this.tsbBtnDelete.Click += new System.EventHandler(this.tsbBtnDelete_Click);
			// 
			// tsbBtnTest
			// 
			this.tsbBtnTest.Image = global::DashRunner.Properties.Resources.gear_run;
			this.tsbBtnTest.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbBtnTest.Name = "tsbBtnTest";
			this.tsbBtnTest.Size = new System.Drawing.Size(110, 22);
			this.tsbBtnTest.Text = "Test Run Action";
			this.tsbBtnTest.Click += new System.EventHandler(this.tsbBtnTest_Click);
			// 
			// tsbBtnAddVirt
			// 
			this.tsbBtnAddVirt.Image = global::DashRunner.Properties.Resources.selection;
			this.tsbBtnAddVirt.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbBtnAddVirt.Name = "tsbBtnAddVirt";
			this.tsbBtnAddVirt.Size = new System.Drawing.Size(127, 22);
			this.tsbBtnAddVirt.Text = "New Virtual Button";
			this.tsbBtnAddVirt.Click += new System.EventHandler(this.tsbBtnAddVirt_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbBtnRefreshIPs
			// 
			this.tsbBtnRefreshIPs.Image = global::DashRunner.Properties.Resources.environment_view;
			this.tsbBtnRefreshIPs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbBtnRefreshIPs.Name = "tsbBtnRefreshIPs";
			this.tsbBtnRefreshIPs.Size = new System.Drawing.Size(123, 22);
			this.tsbBtnRefreshIPs.Text = "Refresh Button IPs";
			this.tsbBtnRefreshIPs.Click += new System.EventHandler(this.tsbBtnRefreshIPs_Click);
			// 
			// dgvButtons
			// 
			this.dgvButtons.AllowUserToAddRows = false;
			this.dgvButtons.AllowUserToDeleteRows = false;
			alternatingCellStyle.BackColor = System.Drawing.Color.White;
			this.dgvButtons.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
			this.dgvButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.dgvButtons.AutoGenerateColumns = false;
			this.dgvButtons.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dgvButtons.BackgroundColor = System.Drawing.Color.White;
			columnHeaderCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			columnHeaderCellStyle.BackColor = System.Drawing.SystemColors.Control;
			columnHeaderCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			columnHeaderCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			columnHeaderCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			columnHeaderCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			columnHeaderCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvButtons.ColumnHeadersDefaultCellStyle = columnHeaderCellStyle;
			this.dgvButtons.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvButtons.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.nameDataGridViewTextBoxColumn,
			this.ipAddress,
			this.macAddressDataGridViewTextBoxColumn,
			this.lastPress,
			this.enabled});
			this.dgvButtons.DataSource = this.dashItemBindingSource;
			defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
			defaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
			defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgvButtons.DefaultCellStyle = defaultCellStyle;
			this.dgvButtons.Location = new System.Drawing.Point(11, 46);
			this.dgvButtons.MultiSelect = false;
			this.dgvButtons.Name = "dgvButtons";
			this.dgvButtons.ReadOnly = true;
			rowHeaderCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			rowHeaderCellStyle.BackColor = System.Drawing.SystemColors.Control;
			rowHeaderCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			rowHeaderCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			rowHeaderCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			rowHeaderCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			rowHeaderCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvButtons.RowHeadersDefaultCellStyle = rowHeaderCellStyle;
			this.dgvButtons.RowHeadersWidth = 4;
			this.dgvButtons.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.dgvButtons.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvButtons.ShowEditingIcon = false;
			this.dgvButtons.Size = new System.Drawing.Size(800, 210);
			this.dgvButtons.TabIndex = 15;
			this.dgvButtons.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvButtons_RowEnter_1);
			this.dgvButtons.DoubleClick += new System.EventHandler(this.dgvButtons_DoubleClick);
			// 
			// nameDataGridViewTextBoxColumn
			// 
			this.nameDataGridViewTextBoxColumn.DataPropertyName = "name";
			this.nameDataGridViewTextBoxColumn.HeaderText = "Button Name";
			this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
			this.nameDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// ipAddress
			// 
			this.ipAddress.DataPropertyName = "ipAddress";
			this.ipAddress.HeaderText = "IP Address";
			this.ipAddress.Name = "ipAddress";
			this.ipAddress.ReadOnly = true;
			// 
			// macAddressDataGridViewTextBoxColumn
			// 
			this.macAddressDataGridViewTextBoxColumn.DataPropertyName = "macAddress";
			this.macAddressDataGridViewTextBoxColumn.HeaderText = "MAC Address";
			this.macAddressDataGridViewTextBoxColumn.Name = "macAddressDataGridViewTextBoxColumn";
			this.macAddressDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// lastPress
			// 
			this.lastPress.DataPropertyName = "lastPress";
			this.lastPress.HeaderText = "Last Pressed";
			this.lastPress.Name = "lastPress";
			this.lastPress.ReadOnly = true;
			// 
			// enabled
			// 
			this.enabled.DataPropertyName = "enabled";
			this.enabled.FillWeight = 35F;
			this.enabled.HeaderText = "Enabled";
			this.enabled.Name = "enabled";
			this.enabled.ReadOnly = true;
			// 
			// dashItemBindingSource
			// 
			this.dashItemBindingSource.DataSource = typeof(DashRunner.DashItem);
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.notifyIcon1.BalloonTipText = "Double-click to restore.";
			this.notifyIcon1.BalloonTipTitle = "DashRunner (Stopped)";
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = "DashRunner";
			this.notifyIcon1.Visible = true;
			this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
			// 
			// tmrAutoStart
			// 
			this.tmrAutoStart.Interval = 5000;
			this.tmrAutoStart.Tick += new System.EventHandler(this.tmrAutoStart_Tick);
			// 
			// actionsBindingSource
			// 
			this.actionsBindingSource.DataMember = "actions";
			this.actionsBindingSource.DataSource = this.dashItemBindingSource;
			// 
			// grpButtonStats
			// 
			this.grpButtonStats.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grpButtonStats.Controls.Add(this.label3);
			this.grpButtonStats.Controls.Add(this.txtAvgTimeBetween);
			this.grpButtonStats.Controls.Add(this.btnDILog);
			this.grpButtonStats.Controls.Add(this.label2);
			this.grpButtonStats.Controls.Add(this.txtTotalPresses);
			this.grpButtonStats.Controls.Add(this.label1);
			this.grpButtonStats.Controls.Add(this.txtBSLastPress);
			this.grpButtonStats.Location = new System.Drawing.Point(6, 296);
			this.grpButtonStats.Name = "grpButtonStats";
			this.grpButtonStats.Size = new System.Drawing.Size(817, 100);
			this.grpButtonStats.TabIndex = 18;
			this.grpButtonStats.TabStop = false;
			this.grpButtonStats.Text = "Button Stats";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(20, 76);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(97, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Avg Time Between";
			// 
			// txtAvgTimeBetween
			// 
			this.txtAvgTimeBetween.Enabled = false;
			this.txtAvgTimeBetween.Location = new System.Drawing.Point(122, 73);
			this.txtAvgTimeBetween.Name = "txtAvgTimeBetween";
			this.txtAvgTimeBetween.Size = new System.Drawing.Size(102, 20);
			this.txtAvgTimeBetween.TabIndex = 5;
			this.txtAvgTimeBetween.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// btnDILog
			// 
			this.btnDILog.Location = new System.Drawing.Point(236, 18);
			this.btnDILog.Name = "btnDILog";
			this.btnDILog.Size = new System.Drawing.Size(75, 23);
			this.btnDILog.TabIndex = 4;
			this.btnDILog.Text = "View Log";
			this.btnDILog.UseVisualStyleBackColor = true;
			this.btnDILog.Click += new System.EventHandler(this.btnDILog_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(20, 50);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(71, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Total Presses";
			// 
			// txtTotalPresses
			// 
			this.txtTotalPresses.Enabled = false;
			this.txtTotalPresses.Location = new System.Drawing.Point(122, 47);
			this.txtTotalPresses.Name = "txtTotalPresses";
			this.txtTotalPresses.Size = new System.Drawing.Size(54, 20);
			this.txtTotalPresses.TabIndex = 2;
			this.txtTotalPresses.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(20, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Last Press Number";
			// 
			// txtBSLastPress
			// 
			this.txtBSLastPress.Enabled = false;
			this.txtBSLastPress.Location = new System.Drawing.Point(122, 21);
			this.txtBSLastPress.Name = "txtBSLastPress";
			this.txtBSLastPress.Size = new System.Drawing.Size(54, 20);
			this.txtBSLastPress.TabIndex = 0;
			this.txtBSLastPress.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// hueItemBindingSource
			// 
			this.hueItemBindingSource.DataSource = typeof(DashRunner.HueItem);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(827, 543);
			this.Controls.Add(this.grpButtonStats);
			this.Controls.Add(this.grpButtons);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.grpLog);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Dash Runner";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
			this.Shown += new System.EventHandler(this.Form1_Shown);
			this.Resize += new System.EventHandler(this.Form1_Resize);
			this.grpLog.ResumeLayout(false);
			this.grpLog.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.grpButtons.ResumeLayout(false);
			this.grpButtons.PerformLayout();
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvButtons)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dashItemBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.actionsBindingSource)).EndInit();
			this.grpButtonStats.ResumeLayout(false);
			this.grpButtonStats.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.hueItemBindingSource)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.TextBox txtLog;
		private System.Windows.Forms.GroupBox grpLog;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton tsbStart;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton tsbStop;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator tsSepSave;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel lblStatus;
		private System.Windows.Forms.BindingSource dashItemBindingSource;
		private System.Windows.Forms.BindingSource actionsBindingSource;
		private System.Windows.Forms.GroupBox grpButtons;
		private System.Windows.Forms.DataGridView dgvButtons;
		private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn ipAddress;
		private System.Windows.Forms.DataGridViewTextBoxColumn macAddressDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn lastPress;
		private System.Windows.Forms.DataGridViewCheckBoxColumn enabled;
		private System.Windows.Forms.BindingSource hueItemBindingSource;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.Windows.Forms.Timer tmrAutoStart;
		private System.Windows.Forms.ToolStripButton tsbHelp;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStripButton tsbBtnAdd;
		private System.Windows.Forms.ToolStripButton tsbBtnDelete;
		private System.Windows.Forms.ToolStripButton tsbBtnTest;
		private System.Windows.Forms.ToolStripButton tsbBtnAddVirt;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripButton tsbBtnRefreshIPs;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		private System.Windows.Forms.ToolStripButton tsbUpdate;
		private System.Windows.Forms.ToolStripButton tsbEditButton;
		private System.Windows.Forms.ToolStripDropDownButton tsbConfig;
		private System.Windows.Forms.ToolStripMenuItem generalToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem blueIrisSetupToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem hueLightingSetupToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem iFTTTSetupToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem nestSetupToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem weMoSetupToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton tsbAutoStartCancel;
		private System.Windows.Forms.GroupBox grpButtonStats;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtBSLastPress;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtTotalPresses;
		private System.Windows.Forms.Button btnDILog;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtAvgTimeBetween;
	}
}
