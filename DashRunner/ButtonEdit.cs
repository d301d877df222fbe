/*
 * Edits one DashItem and its list of DashAction objects through a single dialog. On Load,
 * PopulateFields copies the button fields into the controls, and RefreshActionList builds one list
 * row per action, storing the action in the row's Tag. Selecting a row makes that action
 * _currentAction, and LoadActionFields copies its fields into the shared controls and shows the
 * panel for its type. Every action control's change handler writes straight into _currentAction as
 * the user edits, while button fields wait for Save. The _loading flag is the shared guard: any
 * code that sets control values must raise it first, or the handlers would write those values back
 * into the action.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DashRunner
{
	/// <summary>
	/// Edits one Dash button and its action list in place. The caller keeps the result only when
	/// _changesMade is true; otherwise it reloads the saved config.
	/// </summary>
	public class ButtonEdit : System.Windows.Forms.Form
	{
        public List<SmsGateway> _smsGateways;
        /// <summary>
        /// Source of the Hue colors, the Hue lights, groups and scenes, and the Blue Iris profiles,
        /// cameras and schedules offered in the lists; when null those lists stay empty.
        /// </summary>
        public Config _config;
        /// <summary>
        /// Starts false and stays false if the form is closed any way other than Save.
        /// </summary>
        public bool _changesMade = false;
        /// <summary>
        /// Held by reference, so action edits change the caller's object directly.
        /// </summary>
        private DashItem _dashItem;
        /// <summary>
        /// The action shown in the Selected Action group, or null when no row is selected; every
        /// action field handler writes to this object.
        /// </summary>
        private DashAction _currentAction;
        // Set while controls are being filled, so their change events do not write back.
        private bool _loading = false;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.GroupBox grpButton;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblIpAddress;
        private System.Windows.Forms.TextBox txtIpAddress;
        private System.Windows.Forms.Label lblMacAddress;
        private System.Windows.Forms.TextBox txtMacAddress;
        private System.Windows.Forms.Label lblIgnoreMinutes;
        private System.Windows.Forms.NumericUpDown numIgnoreMinutes;
        private System.Windows.Forms.Label lblIgnoreSeconds;
        private System.Windows.Forms.NumericUpDown numIgnoreSeconds;
        private System.Windows.Forms.CheckBox chkEnabled;
        private System.Windows.Forms.CheckBox chkPlaySound;
        private System.Windows.Forms.GroupBox grpActions;
        private System.Windows.Forms.ListView lvActions;
        private System.Windows.Forms.ColumnHeader colPress;
        private System.Windows.Forms.ColumnHeader colSeq;
        private System.Windows.Forms.ColumnHeader colType;
        private System.Windows.Forms.ColumnHeader colDescription;
        private System.Windows.Forms.Button btnAddAction;
        private System.Windows.Forms.Button btnDeleteAction;
        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.GroupBox grpAction;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblFireOnPress;
        private System.Windows.Forms.NumericUpDown numFireOnPress;
        private System.Windows.Forms.Label lblStartHour;
        private System.Windows.Forms.TextBox txtStartHour;
        private System.Windows.Forms.Label lblEndHour;
        private System.Windows.Forms.TextBox txtEndHour;
        private System.Windows.Forms.Label lblActionType;
        private System.Windows.Forms.ComboBox cboActionType;
        private System.Windows.Forms.Panel pnlProgram;
        private System.Windows.Forms.Label lblCommand;
        private System.Windows.Forms.TextBox txtCommand;
        private System.Windows.Forms.Label lblParameters;
        private System.Windows.Forms.TextBox txtParameters;
        private System.Windows.Forms.Label lblWorkingPath;
        private System.Windows.Forms.TextBox txtWorkingPath;
        private System.Windows.Forms.Panel pnlPause;
        private System.Windows.Forms.Label lblPauseSeconds;
        private System.Windows.Forms.NumericUpDown numPauseSeconds;
        private System.Windows.Forms.Panel pnlRest;
        private System.Windows.Forms.Label lblRestAddress;
        private System.Windows.Forms.TextBox txtRestAddress;
        private System.Windows.Forms.Label lblRestMethod;
        private System.Windows.Forms.ComboBox cboRestMethod;
        private System.Windows.Forms.Label lblRestContentType;
        private System.Windows.Forms.TextBox txtRestContentType;
        private System.Windows.Forms.Label lblRestBody;
        private System.Windows.Forms.TextBox txtRestBody;
        private System.Windows.Forms.Panel pnlIfttt;
        private System.Windows.Forms.Label lblIftttEvent;
        private System.Windows.Forms.TextBox txtIftttEvent;
        private System.Windows.Forms.Label lblIftttValue1;
        private System.Windows.Forms.TextBox txtIftttValue1;
        private System.Windows.Forms.Label lblIftttValue2;
        private System.Windows.Forms.TextBox txtIftttValue2;
        private System.Windows.Forms.Label lblIftttValue3;
        private System.Windows.Forms.TextBox txtIftttValue3;
        private System.Windows.Forms.Panel pnlBlueIris;
        private System.Windows.Forms.Label lblBiCommand;
        private System.Windows.Forms.ComboBox cboBiCommand;
        private System.Windows.Forms.Label lblBiItem;
        private System.Windows.Forms.ComboBox cboBiItem;
        private System.Windows.Forms.Panel pnlNest;
        private System.Windows.Forms.Label lblNestState;
        private System.Windows.Forms.ComboBox cboNestState;
        private System.Windows.Forms.Label lblNestTargetTemp;
        private System.Windows.Forms.NumericUpDown numNestTargetTemp;
        private System.Windows.Forms.Label lblNestTargetTempHigh;
        private System.Windows.Forms.NumericUpDown numNestTargetTempHigh;
        private System.Windows.Forms.Panel pnlWemo;
        private System.Windows.Forms.Label lblWemoState;
        private System.Windows.Forms.ComboBox cboWemoState;
        private System.Windows.Forms.Panel pnlHue;
        private System.Windows.Forms.Label lblHueType;
        private System.Windows.Forms.ComboBox cboHueType;
        private System.Windows.Forms.Label lblHueItem;
        private System.Windows.Forms.ComboBox cboHueItem;
        private System.Windows.Forms.Label lblHueState;
        private System.Windows.Forms.ComboBox cboHueState;
        private System.Windows.Forms.Label lblHueColor;
        private System.Windows.Forms.ComboBox cboHueColor;
        private System.Windows.Forms.Label lblHueBrightness;
        private System.Windows.Forms.NumericUpDown numHueBrightness;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The lists that depend on _config are filled in ButtonEdit_Load, because the caller sets
		/// _config only after construction.
		/// </summary>
		public ButtonEdit(DashItem di)
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Only the reference is kept; nothing is read from it until Load.
            _dashItem = di;
		}

        private void ButtonEdit_Load(object sender, System.EventArgs e)
        {
            PopulateFields();
        }

        /// <summary>
        /// Fills the button section and the color list, then builds the action list and selects the
        /// first action.
        /// </summary>
        private void PopulateFields()
        {
            // Raised while the color list is cleared and refilled, since clearing can raise its
            // SelectedIndexChanged handler.
            _loading = true;
            txtName.Text = _dashItem.name;
            txtIpAddress.Text = _dashItem.ipAddress;
            txtMacAddress.Text = _dashItem.macAddress;
            chkEnabled.Checked = _dashItem.enabled;
            chkPlaySound.Checked = _dashItem.playSoundOnPress;
            // Clamped on display, so a stored 2000 shows as 1440 and is saved as 1440 if the user
            // presses Save.
            SetNumber(numIgnoreMinutes, _dashItem.ignoreMinutes);
            SetNumber(numIgnoreSeconds, _dashItem.ignoreSeconds);

            // LoadActionFields later matches each action's hueColorName against these entries, so
            // they must be loaded before any action is selected.
            cboHueColor.Items.Clear();
            if (_config != null)
            {
                foreach (HueColor hc in _config.hueBridge.colors)
                    cboHueColor.Items.Add(hc);
            }
            _loading = false;

            // Runs after _loading is cleared because RefreshActionList sets and clears the flag
            // itself and ends by calling SelectAction.
            RefreshActionList(_dashItem.actions.Count > 0 ? _dashItem.actions[0] : null);
        }

        /// <summary>
        /// Button fields are written only on Save; Cancel leaves them untouched.
        /// </summary>
        private void CommitButtonFields()
        {
            // The MAC address is not written back; its box is read-only.
            _dashItem.name = txtName.Text;
            _dashItem.ipAddress = txtIpAddress.Text;
            _dashItem.enabled = chkEnabled.Checked;
            _dashItem.playSoundOnPress = chkPlaySound.Checked;
            // The decimal-to-short casts fit, since the control maximums are 1440 and 3600.
            _dashItem.ignoreMinutes = (short)numIgnoreMinutes.Value;
            _dashItem.ignoreSeconds = (short)numIgnoreSeconds.Value;
        }

        /// <summary>
        /// A stored value outside the control's range is clamped, since NumericUpDown throws on it.
        /// </summary>
        private static void SetNumber(NumericUpDown num, decimal value)
        {
            // Example: minimum 0, maximum 1440, value 2000 gives Min(1440, 2000) = 1440, then
            // Max(0, 1440) = 1440. For numFireOnPress, whose minimum is 1, a stored 0 shows as 1
            // without changing the action, because the load runs under _loading.
            num.Value = Math.Max(num.Minimum, Math.Min(num.Maximum, value));
        }

        /// <summary>
        /// Rebuilds the rows from _dashItem.actions, which MoveActionUp/Down replace with a new
        /// list, and selects the given action (none when null).
        /// </summary>
        private void RefreshActionList(DashAction select)
        {
            // Clearing the items and setting Selected both raise lvActions_SelectedIndexChanged,
            // which must not react to the rebuild.
            _loading = true;
            lvActions.BeginUpdate();
            lvActions.Items.Clear();
            ListViewItem selectedRow = null;
            foreach (DashAction da in _dashItem.actions)
            {
                // Four empty cells are created up front so FillRow can set sub-items 0 to 3 by
                // index.
                ListViewItem row = new ListViewItem(new string[] { "", "", "", "" });
                // Storing the action in Tag lets selection and RefreshCurrentRow map a row back to
                // its action.
                row.Tag = da;
                FillRow(row);
                lvActions.Items.Add(row);
                // Reference comparison, so an action equal in content but a different object is
                // not selected.
                if (da == select)
                    selectedRow = row;
            }
            lvActions.EndUpdate();
            if (selectedRow != null)
            {
                selectedRow.Selected = true;
                selectedRow.Focused = true;
                selectedRow.EnsureVisible();
            }
            _loading = false;
            // Called directly because the selection event was suppressed; if select is not in the
            // list, or is null, the editor is cleared and disabled.
            SelectAction(selectedRow == null ? null : select);
        }

        private static void FillRow(ListViewItem row)
        {
            DashAction da = (DashAction)row.Tag;
            // Cell order matches the columns: press, seq, type, description.
            row.SubItems[0].Text = da.fireOnPress.ToString();
            row.SubItems[1].Text = da.seq.ToString();
            row.SubItems[2].Text = da.actionType;
            row.SubItems[3].Text = da.description;
        }

        /// <summary>
        /// Redraws the row of the current action after its press, type or description changed.
        /// </summary>
        private void RefreshCurrentRow()
        {
            // Matches by reference and redraws every matching row; the list order is not re-sorted
            // here.
            foreach (ListViewItem row in lvActions.Items)
            {
                if (row.Tag == _currentAction)
                    FillRow(row);
            }
        }

        /// <summary>
        /// Enables the editing controls and the delete and move buttons only when an action is
        /// selected, then loads its fields.
        /// </summary>
        private void SelectAction(DashAction da)
        {
            _currentAction = da;
            grpAction.Enabled = (da != null);
            btnDeleteAction.Enabled = (da != null);
            btnMoveUp.Enabled = (da != null);
            btnMoveDown.Enabled = (da != null);
            LoadActionFields();
        }

        private void LoadActionFields()
        {
            // Every control set below has a change handler that writes to _currentAction; the flag
            // stops clamped or reset values from being written back.
            _loading = true;
            DashAction da = _currentAction;
            if (da == null)
            {
                // With no action, only the description and type are cleared and all type panels
                // are hidden; the other controls keep old values, but the group is disabled.
                txtDescription.Text = "";
                cboActionType.SelectedIndex = -1;
                ShowActionPanel("");
                _loading = false;
                return;
            }

            txtDescription.Text = da.description;
            SetNumber(numFireOnPress, da.fireOnPress);
            txtStartHour.Text = da.startHour;
            txtEndHour.Text = da.endHour;
            // A type not offered here (from an older version) shows no selection and no panel.
            cboActionType.SelectedIndex = cboActionType.Items.IndexOf(da.actionType ?? "");
            // A REST action with no RestReq gets an empty one here, before its fields are read
            // below.
            if (da.actionType == "REST Request" && da.restReq == null)
                da.restReq = new RestReq();

            // Run a Program
            txtCommand.Text = da.actCommand;
            txtParameters.Text = da.actParameters;
            txtWorkingPath.Text = da.actWorkingPath;

            // Pause
            SetNumber(numPauseSeconds, da.pauseSeconds);

            // REST Request
            RestReq rr = da.restReq;
            // When there is no RestReq, the REST fields are blanked and no method is selected.
            txtRestAddress.Text = rr == null ? "" : rr.address;
            cboRestMethod.SelectedIndex = rr == null ? -1 : cboRestMethod.Items.IndexOf(rr.method ?? "");
            txtRestContentType.Text = rr == null ? "" : rr.contentType;
            txtRestBody.Text = rr == null ? "" : rr.body;

            // IFTTT Trigger
            txtIftttEvent.Text = da.iftttEvent;
            txtIftttValue1.Text = da.iftttValue1;
            txtIftttValue2.Text = da.iftttValue2;
            txtIftttValue3.Text = da.iftttValue3;

            // Blue Iris
            cboBiCommand.SelectedIndex = cboBiCommand.Items.IndexOf(da.biCommand ?? "");
            // Must follow setting cboBiCommand, although FillBiItems reads biCommand from the
            // action rather than from the combo.
            FillBiItems();

            // Nest Thermostat
            cboNestState.SelectedIndex = cboNestState.Items.IndexOf(da.nestState ?? "");
            SetNumber(numNestTargetTemp, da.nestTargetTemp);
            SetNumber(numNestTargetTempHigh, da.nestTargetTempHigh);

            // WeMo Switch
            cboWemoState.SelectedIndex = cboWemoState.Items.IndexOf(da.wemoState ?? "");

            // Hue Lighting
            cboHueType.SelectedIndex = cboHueType.Items.IndexOf(da.hueType ?? "");
            // Reads the action's hueType, so it can run before or after the cboHueType selection
            // above.
            FillHueItems();
            cboHueState.SelectedIndex = cboHueState.Items.IndexOf(da.hueState ?? "");
            // Reset first, so a stored color name not found in the list, or null, leaves nothing
            // selected; the name match is exact and case-sensitive.
            cboHueColor.SelectedIndex = -1;
            for (int i = 0; i < cboHueColor.Items.Count; i++)
            {
                if (((HueColor)cboHueColor.Items[i]).name == da.hueColorName)
                {
                    cboHueColor.SelectedIndex = i;
                    break;
                }
            }
            SetNumber(numHueBrightness, da.hueBrightness);

            // The strings compared in ShowActionPanel are the same ones listed in cboActionType;
            // null or an unknown type hides every panel.
            ShowActionPanel(da.actionType);
            _loading = false;
        }

        /// <summary>
        /// Only the panel of the given type is shown.
        /// </summary>
        private void ShowActionPanel(string actionType)
        {
            // Each comparison must match a cboActionType entry exactly. All eight panels share one
            // location, so showing more than one would overlap them.
            pnlProgram.Visible = (actionType == "Run a Program");
            pnlPause.Visible = (actionType == "Pause");
            pnlRest.Visible = (actionType == "REST Request");
            pnlIfttt.Visible = (actionType == "IFTTT Trigger");
            pnlBlueIris.Visible = (actionType == "Blue Iris");
            pnlNest.Visible = (actionType == "Nest Thermostat");
            pnlWemo.Visible = (actionType == "WeMo Switch");
            pnlHue.Visible = (actionType == "Hue Lighting");
        }

        /// <summary>
        /// The item list follows the command; the box stays editable because the lists are empty
        /// until Blue Iris has been reached, and the stored id is always shown.
        /// </summary>
        private void FillBiItems()
        {
            // Saves and restores the flag instead of clearing it, because LoadActionFields calls
            // this with the flag already raised and clearing it there would let later loads write
            // back.
            bool wasLoading = _loading;
            _loading = true;
            cboBiItem.Items.Clear();
            if (_config != null && _currentAction != null)
            {
                List<string> items = null;
                // Any other command, including null, leaves the item list empty.
                if (_currentAction.biCommand == "Set Profile")
                    items = _config.blueIris.profiles;
                else if (_currentAction.biCommand == "Trigger Camera")
                    items = _config.blueIris.cameras;
                else if (_currentAction.biCommand == "Set Schedule")
                    items = _config.blueIris.schedules;
                if (items != null)
                    foreach (string s in items)
                        cboBiItem.Items.Add(s);
            }
            // Set after the list is filled, so the stored id still shows as text when it is not
            // one of the listed items.
            cboBiItem.Text = _currentAction == null ? "" : (_currentAction.biItemId ?? "");
            _loading = wasLoading;
        }

        /// <summary>
        /// Lists the bridge's lights, groups or scenes for the current hue type and selects the
        /// stored hueItemId. When it is not in the list, nothing is selected and the id is kept.
        /// </summary>
        private void FillHueItems()
        {
            // Same save-and-restore of _loading as FillBiItems, for the same two callers.
            bool wasLoading = _loading;
            _loading = true;
            cboHueItem.Items.Clear();
            if (_config != null && _currentAction != null)
            {
                List<HueItem> items = null;
                if (_currentAction.hueType == "Light")
                    items = _config.hueBridge.lights;
                else if (_currentAction.hueType == "Group")
                    items = _config.hueBridge.groups;
                else if (_currentAction.hueType == "Scene")
                    items = _config.hueBridge.scenes;
                if (items != null)
                {
                    foreach (HueItem hi in items)
                    {
                        // Add returns the new index, which is selected when the ids match; if
                        // several items share the id, the last one stays selected.
                        int index = cboHueItem.Items.Add(hi);
                        if (hi.id == _currentAction.hueItemId)
                            cboHueItem.SelectedIndex = index;
                    }
                }
            }
            _loading = wasLoading;
        }

        private bool CanWrite()
        {
            // True only outside a control load and while an action is selected.
            return !_loading && _currentAction != null;
        }

        /// <summary>
        /// Creates the RestReq on first use, so the REST handlers can write even if
        /// LoadActionFields did not create one.
        /// </summary>
        private RestReq CurrentRestReq()
        {
            if (_currentAction.restReq == null)
                _currentAction.restReq = new RestReq();
            return _currentAction.restReq;
        }

        #region action list buttons
        private void lvActions_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Ignores the events raised while RefreshActionList rebuilds or reselects rows.
            if (_loading) return;
            if (lvActions.SelectedItems.Count == 0)
            {
                SelectAction(null);
                return;
            }
            DashAction da = (DashAction)lvActions.SelectedItems[0].Tag;
            // Reselecting the current action is skipped, so its controls are not reloaded while it
            // stays selected.
            if (da != _currentAction)
                SelectAction(da);
        }

        private void btnAddAction_Click(object sender, System.EventArgs e)
        {
            // The action keeps its constructor's fireOnPress, and its seq is taken from that press
            // number.
            DashAction da = new DashAction();
            // The constructor leaves the program fields null, so they are set empty here.
            da.actCommand = "";
            da.actParameters = "";
            da.actWorkingPath = "";
            // The seq is computed before the new action is added to the list.
            da.seq = _dashItem.GetNextSeq(da.fireOnPress);
            _dashItem.actions.Add(da);
            RefreshActionList(da);
        }

        private void btnDeleteAction_Click(object sender, System.EventArgs e)
        {
            if (_currentAction == null) return;
            // The index is read before removal, so the selection moves to the action now at that
            // position. Example: deleting index 2 of 3 gives Min(2, 1) = 1, the new last action;
            // deleting index 0 selects the former second action.
            int index = _dashItem.actions.IndexOf(_currentAction);
            _dashItem.actions.Remove(_currentAction);
            DashAction next = null;
            if (_dashItem.actions.Count > 0)
                next = _dashItem.actions[Math.Min(index, _dashItem.actions.Count - 1)];
            RefreshActionList(next);
        }

        private void btnMoveUp_Click(object sender, System.EventArgs e)
        {
            if (_currentAction == null) return;
            // Kept in a local because the list is rebuilt and the moved action is reselected by
            // reference.
            DashAction da = _currentAction;
            _dashItem.MoveActionUp(da);
            RefreshActionList(da);
        }

        private void btnMoveDown_Click(object sender, System.EventArgs e)
        {
            if (_currentAction == null) return;
            DashAction da = _currentAction;
            _dashItem.MoveActionDown(da);
            RefreshActionList(da);
        }
        #endregion

        #region action fields
        private void txtDescription_TextChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            _currentAction.description = txtDescription.Text;
            RefreshCurrentRow();
        }

        /// <summary>
        /// Moving an action to another press number puts it last in that press group.
        /// </summary>
        private void numFireOnPress_ValueChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            // The decimal value fits in an int, because the control range is 1 to 99.
            int fireOnPress = (int)numFireOnPress.Value;
            // An unchanged press number returns early, so the seq is not recomputed.
            if (fireOnPress == _currentAction.fireOnPress) return;
            // GetNextSeq runs while the action still has its old press number; the row is redrawn,
            // but the list is not re-sorted until the next rebuild.
            _currentAction.seq = _dashItem.GetNextSeq(fireOnPress);
            _currentAction.fireOnPress = fireOnPress;
            RefreshCurrentRow();
        }

        private void txtStartHour_TextChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            _currentAction.startHour = txtStartHour.Text;
        }

        private void txtEndHour_TextChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            _currentAction.endHour = txtEndHour.Text;
        }

        private void cboActionType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A cleared selection (index -1) returns early, so the stored type is never blanked.
            if (!CanWrite() || cboActionType.SelectedIndex < 0) return;
            _currentAction.actionType = (string)cboActionType.SelectedItem;
            // Shows the fields of the new type, creating the RestReq it needs.
            LoadActionFields();
            // Runs after LoadActionFields, so the row shows the new type.
            RefreshCurrentRow();
        }

        private void txtCommand_TextChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            _currentAction.actCommand = txtCommand.Text;
        }

        private void txtParameters_TextChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            _currentAction.actParameters = txtParameters.Text;
        }

        private void txtWorkingPath_TextChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            _currentAction.actWorkingPath = txtWorkingPath.Text;
        }

        private void numPauseSeconds_ValueChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            _currentAction.pauseSeconds = (int)numPauseSeconds.Value;
        }

        private void txtRestAddress_TextChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            // May create a RestReq even when the action type is not REST Request.
            CurrentRestReq().address = txtRestAddress.Text;
        }

        private void cboRestMethod_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A cleared selection does not overwrite the stored method.
            if (!CanWrite() || cboRestMethod.SelectedIndex < 0) return;
            CurrentRestReq().method = (string)cboRestMethod.SelectedItem;
        }

        private void txtRestContentType_TextChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            CurrentRestReq().contentType = txtRestContentType.Text;
        }

        private void txtRestBody_TextChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            CurrentRestReq().body = txtRestBody.Text;
        }

        private void txtIftttEvent_TextChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            _currentAction.iftttEvent = txtIftttEvent.Text;
        }

        private void txtIftttValue1_TextChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            _currentAction.iftttValue1 = txtIftttValue1.Text;
        }

        private void txtIftttValue2_TextChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            _currentAction.iftttValue2 = txtIftttValue2.Text;
        }

        private void txtIftttValue3_TextChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            _currentAction.iftttValue3 = txtIftttValue3.Text;
        }

        private void cboBiCommand_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite() || cboBiCommand.SelectedIndex < 0) return;
            _currentAction.biCommand = (string)cboBiCommand.SelectedItem;
            // Repopulates the item list for the new command; the stored biItemId is kept and shown
            // as text even if it is not in the new list.
            FillBiItems();
        }

        /// <summary>
        /// Handles both picking a listed item and typing one.
        /// </summary>
        private void cboBiItem_TextChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            // Typed text is stored as entered, even when it matches no listed item.
            _currentAction.biItemId = cboBiItem.Text;
        }

        private void cboNestState_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite() || cboNestState.SelectedIndex < 0) return;
            _currentAction.nestState = (string)cboNestState.SelectedItem;
        }

        private void numNestTargetTemp_ValueChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            // The cast to Int16 fits, since the control range is 0 to 120.
            _currentAction.nestTargetTemp = (Int16)numNestTargetTemp.Value;
        }

        private void numNestTargetTempHigh_ValueChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            _currentAction.nestTargetTempHigh = (Int16)numNestTargetTempHigh.Value;
        }

        private void cboWemoState_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite() || cboWemoState.SelectedIndex < 0) return;
            _currentAction.wemoState = (string)cboWemoState.SelectedItem;
        }

        private void cboHueType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite() || cboHueType.SelectedIndex < 0) return;
            _currentAction.hueType = (string)cboHueType.SelectedItem;
            // Refills the items for the new type; the stored hueItemId is kept even if no listed
            // item has it.
            FillHueItems();
        }

        private void cboHueItem_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            // SelectedItem is null when nothing is selected, and then the stored id is left alone.
            HueItem hi = cboHueItem.SelectedItem as HueItem;
            if (hi != null)
                _currentAction.hueItemId = hi.id;
        }

        private void cboHueState_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite() || cboHueState.SelectedIndex < 0) return;
            _currentAction.hueState = (string)cboHueState.SelectedItem;
        }

        private void cboHueColor_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            HueColor hc = cboHueColor.SelectedItem as HueColor;
            if (hc == null) return;
            // Both the color name and its gamutB value are copied from the chosen entry;
            // LoadActionFields restores the selection by name only.
            _currentAction.hueColorName = hc.name;
            _currentAction.hueGamut = hc.gamutB;
        }

        private void numHueBrightness_ValueChanged(object sender, System.EventArgs e)
        {
            if (!CanWrite()) return;
            _currentAction.hueBrightness = (int)numHueBrightness.Value;
        }
        #endregion

        /// <summary>
        /// Problems found by ValidateActions are shown as a warning, but the edits are kept anyway.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // Button fields are committed before validation; ValidateActions must return a
            // non-null string, because an empty one means no problems.
            CommitButtonFields();
            string errors = _dashItem.ValidateActions();
            if (errors.Length > 0)
                MessageBox.Show(errors, "Action Problems", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Set before Close, so the caller sees true once the dialog returns.
            _changesMade = true;
            this.Close();
        }

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
            // Also runs when Esc is pressed, because btnCancel is the form's CancelButton. Action
            // edits already written into _dashItem are not undone here.
            _changesMade = false;
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on an explicit dispose, not during
			// finalization.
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
            this.grpButton = new System.Windows.Forms.GroupBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblIpAddress = new System.Windows.Forms.Label();
            this.txtIpAddress = new System.Windows.Forms.TextBox();
            this.lblMacAddress = new System.Windows.Forms.Label();
            this.txtMacAddress = new System.Windows.Forms.TextBox();
            this.lblIgnoreMinutes = new System.Windows.Forms.Label();
            this.numIgnoreMinutes = new System.Windows.Forms.NumericUpDown();
            this.lblIgnoreSeconds = new System.Windows.Forms.Label();
            this.numIgnoreSeconds = new System.Windows.Forms.NumericUpDown();
            this.chkEnabled = new System.Windows.Forms.CheckBox();
            this.chkPlaySound = new System.Windows.Forms.CheckBox();
            this.grpActions = new System.Windows.Forms.GroupBox();
            this.lvActions = new System.Windows.Forms.ListView();
            this.btnAddAction = new System.Windows.Forms.Button();
            this.btnDeleteAction = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.grpAction = new System.Windows.Forms.GroupBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblFireOnPress = new System.Windows.Forms.Label();
            this.numFireOnPress = new System.Windows.Forms.NumericUpDown();
            this.lblStartHour = new System.Windows.Forms.Label();
            this.txtStartHour = new System.Windows.Forms.TextBox();
            this.lblEndHour = new System.Windows.Forms.Label();
            this.txtEndHour = new System.Windows.Forms.TextBox();
            this.lblActionType = new System.Windows.Forms.Label();
            this.cboActionType = new System.Windows.Forms.ComboBox();
            this.pnlProgram = new System.Windows.Forms.Panel();
            this.pnlPause = new System.Windows.Forms.Panel();
            this.pnlRest = new System.Windows.Forms.Panel();
            this.pnlIfttt = new System.Windows.Forms.Panel();
            this.pnlBlueIris = new System.Windows.Forms.Panel();
            this.pnlNest = new System.Windows.Forms.Panel();
            this.pnlWemo = new System.Windows.Forms.Panel();
            this.pnlHue = new System.Windows.Forms.Panel();
            this.lblCommand = new System.Windows.Forms.Label();
            this.txtCommand = new System.Windows.Forms.TextBox();
            this.lblParameters = new System.Windows.Forms.Label();
            this.txtParameters = new System.Windows.Forms.TextBox();
            this.lblWorkingPath = new System.Windows.Forms.Label();
            this.txtWorkingPath = new System.Windows.Forms.TextBox();
            this.lblPauseSeconds = new System.Windows.Forms.Label();
            this.numPauseSeconds = new System.Windows.Forms.NumericUpDown();
            this.lblRestAddress = new System.Windows.Forms.Label();
            this.txtRestAddress = new System.Windows.Forms.TextBox();
            this.lblRestMethod = new System.Windows.Forms.Label();
            this.cboRestMethod = new System.Windows.Forms.ComboBox();
            this.lblRestContentType = new System.Windows.Forms.Label();
            this.txtRestContentType = new System.Windows.Forms.TextBox();
            this.lblRestBody = new System.Windows.Forms.Label();
            this.txtRestBody = new System.Windows.Forms.TextBox();
            this.lblIftttEvent = new System.Windows.Forms.Label();
            this.txtIftttEvent = new System.Windows.Forms.TextBox();
            this.lblIftttValue1 = new System.Windows.Forms.Label();
            this.txtIftttValue1 = new System.Windows.Forms.TextBox();
            this.lblIftttValue2 = new System.Windows.Forms.Label();
            this.txtIftttValue2 = new System.Windows.Forms.TextBox();
            this.lblIftttValue3 = new System.Windows.Forms.Label();
            this.txtIftttValue3 = new System.Windows.Forms.TextBox();
            this.lblBiCommand = new System.Windows.Forms.Label();
            this.cboBiCommand = new System.Windows.Forms.ComboBox();
            this.lblBiItem = new System.Windows.Forms.Label();
            this.cboBiItem = new System.Windows.Forms.ComboBox();
            this.lblNestState = new System.Windows.Forms.Label();
            this.cboNestState = new System.Windows.Forms.ComboBox();
            this.lblNestTargetTemp = new System.Windows.Forms.Label();
            this.numNestTargetTemp = new System.Windows.Forms.NumericUpDown();
            this.lblNestTargetTempHigh = new System.Windows.Forms.Label();
            this.numNestTargetTempHigh = new System.Windows.Forms.NumericUpDown();
            this.lblWemoState = new System.Windows.Forms.Label();
            this.cboWemoState = new System.Windows.Forms.ComboBox();
            this.lblHueType = new System.Windows.Forms.Label();
            this.cboHueType = new System.Windows.Forms.ComboBox();
            this.lblHueItem = new System.Windows.Forms.Label();
            this.cboHueItem = new System.Windows.Forms.ComboBox();
            this.lblHueState = new System.Windows.Forms.Label();
            this.cboHueState = new System.Windows.Forms.ComboBox();
            this.lblHueColor = new System.Windows.Forms.Label();
            this.cboHueColor = new System.Windows.Forms.ComboBox();
            this.lblHueBrightness = new System.Windows.Forms.Label();
            this.numHueBrightness = new System.Windows.Forms.NumericUpDown();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.colPress = new System.Windows.Forms.ColumnHeader();
            this.colSeq = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.colDescription = new System.Windows.Forms.ColumnHeader();
            this.grpButton.SuspendLayout();
            this.grpActions.SuspendLayout();
            this.grpAction.SuspendLayout();
            this.pnlProgram.SuspendLayout();
            this.pnlPause.SuspendLayout();
            this.pnlRest.SuspendLayout();
            this.pnlIfttt.SuspendLayout();
            this.pnlBlueIris.SuspendLayout();
            this.pnlNest.SuspendLayout();
            this.pnlWemo.SuspendLayout();
            this.pnlHue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numIgnoreMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numIgnoreSeconds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFireOnPress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPauseSeconds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNestTargetTemp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNestTargetTempHigh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHueBrightness)).BeginInit();
            this.SuspendLayout();
            // 
            // grpButton
            // 
            this.grpButton.Controls.Add(this.lblName);
            this.grpButton.Controls.Add(this.txtName);
            this.grpButton.Controls.Add(this.lblIpAddress);
            this.grpButton.Controls.Add(this.txtIpAddress);
            this.grpButton.Controls.Add(this.lblMacAddress);
            this.grpButton.Controls.Add(this.txtMacAddress);
            this.grpButton.Controls.Add(this.lblIgnoreMinutes);
            this.grpButton.Controls.Add(this.numIgnoreMinutes);
            this.grpButton.Controls.Add(this.lblIgnoreSeconds);
            this.grpButton.Controls.Add(this.numIgnoreSeconds);
            this.grpButton.Controls.Add(this.chkEnabled);
            this.grpButton.Controls.Add(this.chkPlaySound);
            this.grpButton.Location = new System.Drawing.Point(12, 12);
            this.grpButton.Name = "grpButton";
            this.grpButton.Size = new System.Drawing.Size(736, 68);
            this.grpButton.TabIndex = 0;
            this.grpButton.TabStop = false;
            this.grpButton.Text = "Dash Button";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(10, 20);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(13, 36);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(160, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblIpAddress
            // 
            this.lblIpAddress.AutoSize = true;
            this.lblIpAddress.Location = new System.Drawing.Point(180, 20);
            this.lblIpAddress.Name = "lblIpAddress";
            this.lblIpAddress.Size = new System.Drawing.Size(58, 13);
            this.lblIpAddress.TabIndex = 2;
            this.lblIpAddress.Text = "IP Address";
            // 
            // txtIpAddress
            // 
            this.txtIpAddress.Location = new System.Drawing.Point(183, 36);
            this.txtIpAddress.Name = "txtIpAddress";
            this.txtIpAddress.Size = new System.Drawing.Size(110, 20);
            this.txtIpAddress.TabIndex = 3;
            // 
            // lblMacAddress
            // 
            this.lblMacAddress.AutoSize = true;
            this.lblMacAddress.Location = new System.Drawing.Point(300, 20);
            this.lblMacAddress.Name = "lblMacAddress";
            this.lblMacAddress.Size = new System.Drawing.Size(71, 13);
            this.lblMacAddress.TabIndex = 4;
            this.lblMacAddress.Text = "MAC Address";
            // 
            // txtMacAddress
            // 
            this.txtMacAddress.ReadOnly = true;
            this.txtMacAddress.Location = new System.Drawing.Point(303, 36);
            this.txtMacAddress.Name = "txtMacAddress";
            this.txtMacAddress.Size = new System.Drawing.Size(120, 20);
            this.txtMacAddress.TabIndex = 5;
            // 
            // lblIgnoreMinutes
            // 
            this.lblIgnoreMinutes.AutoSize = true;
            this.lblIgnoreMinutes.Location = new System.Drawing.Point(430, 20);
            this.lblIgnoreMinutes.Name = "lblIgnoreMinutes";
            this.lblIgnoreMinutes.Size = new System.Drawing.Size(68, 13);
            this.lblIgnoreMinutes.TabIndex = 6;
            this.lblIgnoreMinutes.Text = "Ignore (min)";
            // 
            // numIgnoreMinutes
            // 
            this.numIgnoreMinutes.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
            this.numIgnoreMinutes.Location = new System.Drawing.Point(433, 36);
            this.numIgnoreMinutes.Name = "numIgnoreMinutes";
            this.numIgnoreMinutes.Size = new System.Drawing.Size(60, 20);
            this.numIgnoreMinutes.TabIndex = 7;
            // 
            // lblIgnoreSeconds
            // 
            this.lblIgnoreSeconds.AutoSize = true;
            this.lblIgnoreSeconds.Location = new System.Drawing.Point(500, 20);
            this.lblIgnoreSeconds.Name = "lblIgnoreSeconds";
            this.lblIgnoreSeconds.Size = new System.Drawing.Size(66, 13);
            this.lblIgnoreSeconds.TabIndex = 8;
            this.lblIgnoreSeconds.Text = "Ignore (sec)";
            // 
            // numIgnoreSeconds
            // 
            this.numIgnoreSeconds.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.numIgnoreSeconds.Location = new System.Drawing.Point(503, 36);
            this.numIgnoreSeconds.Name = "numIgnoreSeconds";
            this.numIgnoreSeconds.Size = new System.Drawing.Size(60, 20);
            this.numIgnoreSeconds.TabIndex = 9;
            // 
            // chkEnabled
            // 
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.UseVisualStyleBackColor = true;
            this.chkEnabled.Location = new System.Drawing.Point(580, 16);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new System.Drawing.Size(65, 17);
            this.chkEnabled.TabIndex = 10;
            this.chkEnabled.Text = "Enabled";
            // 
            // chkPlaySound
            // 
            this.chkPlaySound.AutoSize = true;
            this.chkPlaySound.UseVisualStyleBackColor = true;
            this.chkPlaySound.Location = new System.Drawing.Point(580, 39);
            this.chkPlaySound.Name = "chkPlaySound";
            this.chkPlaySound.Size = new System.Drawing.Size(124, 17);
            this.chkPlaySound.TabIndex = 11;
            this.chkPlaySound.Text = "Play sound on press";
            // 
            // grpActions
            // 
            this.grpActions.Controls.Add(this.lvActions);
            this.grpActions.Controls.Add(this.btnAddAction);
            this.grpActions.Controls.Add(this.btnDeleteAction);
            this.grpActions.Controls.Add(this.btnMoveUp);
            this.grpActions.Controls.Add(this.btnMoveDown);
            this.grpActions.Location = new System.Drawing.Point(12, 86);
            this.grpActions.Name = "grpActions";
            this.grpActions.Size = new System.Drawing.Size(736, 170);
            this.grpActions.TabIndex = 1;
            this.grpActions.TabStop = false;
            this.grpActions.Text = "Actions";
            // 
            // lvActions
            // 
            this.lvActions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colPress,
            this.colSeq,
            this.colType,
            this.colDescription});
            this.lvActions.FullRowSelect = true;
            this.lvActions.HideSelection = false;
            this.lvActions.MultiSelect = false;
            this.lvActions.UseCompatibleStateImageBehavior = false;
            this.lvActions.View = System.Windows.Forms.View.Details;
            this.lvActions.Location = new System.Drawing.Point(10, 19);
            this.lvActions.Name = "lvActions";
            this.lvActions.Size = new System.Drawing.Size(620, 140);
            this.lvActions.TabIndex = 0;
            this.lvActions.SelectedIndexChanged += new System.EventHandler(this.lvActions_SelectedIndexChanged);
            // 
            // colPress
            // 
            this.colPress.Text = "Press";
            this.colPress.Width = 45;
            // 
            // colSeq
            // 
            this.colSeq.Text = "Seq";
            this.colSeq.Width = 40;
            // 
            // colType
            // 
            this.colType.Text = "Type";
            this.colType.Width = 120;
            // 
            // colDescription
            // 
            this.colDescription.Text = "Description";
            this.colDescription.Width = 380;
            // 
            // btnAddAction
            // 
            this.btnAddAction.UseVisualStyleBackColor = true;
            this.btnAddAction.Location = new System.Drawing.Point(640, 19);
            this.btnAddAction.Name = "btnAddAction";
            this.btnAddAction.Size = new System.Drawing.Size(85, 23);
            this.btnAddAction.TabIndex = 1;
            this.btnAddAction.Text = "Add";
            this.btnAddAction.Click += new System.EventHandler(this.btnAddAction_Click);
            // 
            // btnDeleteAction
            // 
            this.btnDeleteAction.UseVisualStyleBackColor = true;
            this.btnDeleteAction.Location = new System.Drawing.Point(640, 48);
            this.btnDeleteAction.Name = "btnDeleteAction";
            this.btnDeleteAction.Size = new System.Drawing.Size(85, 23);
            this.btnDeleteAction.TabIndex = 2;
            this.btnDeleteAction.Text = "Delete";
            this.btnDeleteAction.Click += new System.EventHandler(this.btnDeleteAction_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Location = new System.Drawing.Point(640, 77);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(85, 23);
            this.btnMoveUp.TabIndex = 3;
            this.btnMoveUp.Text = "Move Up";
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Location = new System.Drawing.Point(640, 106);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(85, 23);
            this.btnMoveDown.TabIndex = 4;
            this.btnMoveDown.Text = "Move Down";
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // grpAction
            // 
            this.grpAction.Controls.Add(this.lblDescription);
            this.grpAction.Controls.Add(this.txtDescription);
            this.grpAction.Controls.Add(this.lblFireOnPress);
            this.grpAction.Controls.Add(this.numFireOnPress);
            this.grpAction.Controls.Add(this.lblStartHour);
            this.grpAction.Controls.Add(this.txtStartHour);
            this.grpAction.Controls.Add(this.lblEndHour);
            this.grpAction.Controls.Add(this.txtEndHour);
            this.grpAction.Controls.Add(this.lblActionType);
            this.grpAction.Controls.Add(this.cboActionType);
            this.grpAction.Controls.Add(this.pnlProgram);
            this.grpAction.Controls.Add(this.pnlPause);
            this.grpAction.Controls.Add(this.pnlRest);
            this.grpAction.Controls.Add(this.pnlIfttt);
            this.grpAction.Controls.Add(this.pnlBlueIris);
            this.grpAction.Controls.Add(this.pnlNest);
            this.grpAction.Controls.Add(this.pnlWemo);
            this.grpAction.Controls.Add(this.pnlHue);
            this.grpAction.Location = new System.Drawing.Point(12, 262);
            this.grpAction.Name = "grpAction";
            this.grpAction.Size = new System.Drawing.Size(736, 230);
            this.grpAction.TabIndex = 2;
            this.grpAction.TabStop = false;
            this.grpAction.Text = "Selected Action";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(10, 20);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(60, 13);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = "Description";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(13, 36);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(250, 20);
            this.txtDescription.TabIndex = 1;
            this.txtDescription.TextChanged += new System.EventHandler(this.txtDescription_TextChanged);
            // 
            // lblFireOnPress
            // 
            this.lblFireOnPress.AutoSize = true;
            this.lblFireOnPress.Location = new System.Drawing.Point(270, 20);
            this.lblFireOnPress.Name = "lblFireOnPress";
            this.lblFireOnPress.Size = new System.Drawing.Size(72, 13);
            this.lblFireOnPress.TabIndex = 2;
            this.lblFireOnPress.Text = "Fire on press";
            // 
            // numFireOnPress
            // 
            this.numFireOnPress.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numFireOnPress.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numFireOnPress.Location = new System.Drawing.Point(273, 36);
            this.numFireOnPress.Name = "numFireOnPress";
            this.numFireOnPress.Size = new System.Drawing.Size(60, 20);
            this.numFireOnPress.TabIndex = 3;
            this.numFireOnPress.ValueChanged += new System.EventHandler(this.numFireOnPress_ValueChanged);
            // 
            // lblStartHour
            // 
            this.lblStartHour.AutoSize = true;
            this.lblStartHour.Location = new System.Drawing.Point(340, 20);
            this.lblStartHour.Name = "lblStartHour";
            this.lblStartHour.Size = new System.Drawing.Size(55, 13);
            this.lblStartHour.TabIndex = 4;
            this.lblStartHour.Text = "Start hour";
            // 
            // txtStartHour
            // 
            this.txtStartHour.Location = new System.Drawing.Point(343, 36);
            this.txtStartHour.Name = "txtStartHour";
            this.txtStartHour.Size = new System.Drawing.Size(55, 20);
            this.txtStartHour.TabIndex = 5;
            this.txtStartHour.TextChanged += new System.EventHandler(this.txtStartHour_TextChanged);
            // 
            // lblEndHour
            // 
            this.lblEndHour.AutoSize = true;
            this.lblEndHour.Location = new System.Drawing.Point(405, 20);
            this.lblEndHour.Name = "lblEndHour";
            this.lblEndHour.Size = new System.Drawing.Size(52, 13);
            this.lblEndHour.TabIndex = 6;
            this.lblEndHour.Text = "End hour";
            // 
            // txtEndHour
            // 
            this.txtEndHour.Location = new System.Drawing.Point(408, 36);
            this.txtEndHour.Name = "txtEndHour";
            this.txtEndHour.Size = new System.Drawing.Size(55, 20);
            this.txtEndHour.TabIndex = 7;
            this.txtEndHour.TextChanged += new System.EventHandler(this.txtEndHour_TextChanged);
            // 
            // lblActionType
            // 
            this.lblActionType.AutoSize = true;
            this.lblActionType.Location = new System.Drawing.Point(470, 20);
            this.lblActionType.Name = "lblActionType";
            this.lblActionType.Size = new System.Drawing.Size(64, 13);
            this.lblActionType.TabIndex = 8;
            this.lblActionType.Text = "Action type";
            // 
            // cboActionType
            // 
            this.cboActionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboActionType.FormattingEnabled = true;
            this.cboActionType.Items.AddRange(new object[] {
            "Run a Program",
            "Pause",
            "REST Request",
            "IFTTT Trigger",
            "Blue Iris",
            "Nest Thermostat",
            "WeMo Switch",
            "Hue Lighting"});
            this.cboActionType.Location = new System.Drawing.Point(473, 35);
            this.cboActionType.Name = "cboActionType";
            this.cboActionType.Size = new System.Drawing.Size(160, 21);
            this.cboActionType.TabIndex = 9;
            this.cboActionType.SelectedIndexChanged += new System.EventHandler(this.cboActionType_SelectedIndexChanged);
            // 
            // pnlProgram
            // 
            this.pnlProgram.Controls.Add(this.lblCommand);
            this.pnlProgram.Controls.Add(this.txtCommand);
            this.pnlProgram.Controls.Add(this.lblParameters);
            this.pnlProgram.Controls.Add(this.txtParameters);
            this.pnlProgram.Controls.Add(this.lblWorkingPath);
            this.pnlProgram.Controls.Add(this.txtWorkingPath);
            this.pnlProgram.Location = new System.Drawing.Point(10, 62);
            this.pnlProgram.Name = "pnlProgram";
            this.pnlProgram.Size = new System.Drawing.Size(716, 160);
            this.pnlProgram.TabIndex = 10;
            // 
            // pnlPause
            // 
            this.pnlPause.Controls.Add(this.lblPauseSeconds);
            this.pnlPause.Controls.Add(this.numPauseSeconds);
            this.pnlPause.Location = new System.Drawing.Point(10, 62);
            this.pnlPause.Name = "pnlPause";
            this.pnlPause.Size = new System.Drawing.Size(716, 160);
            this.pnlPause.TabIndex = 11;
            // 
            // pnlRest
            // 
            this.pnlRest.Controls.Add(this.lblRestAddress);
            this.pnlRest.Controls.Add(this.txtRestAddress);
            this.pnlRest.Controls.Add(this.lblRestMethod);
            this.pnlRest.Controls.Add(this.cboRestMethod);
            this.pnlRest.Controls.Add(this.lblRestContentType);
            this.pnlRest.Controls.Add(this.txtRestContentType);
            this.pnlRest.Controls.Add(this.lblRestBody);
            this.pnlRest.Controls.Add(this.txtRestBody);
            this.pnlRest.Location = new System.Drawing.Point(10, 62);
            this.pnlRest.Name = "pnlRest";
            this.pnlRest.Size = new System.Drawing.Size(716, 160);
            this.pnlRest.TabIndex = 12;
            // 
            // pnlIfttt
            // 
            this.pnlIfttt.Controls.Add(this.lblIftttEvent);
            this.pnlIfttt.Controls.Add(this.txtIftttEvent);
            this.pnlIfttt.Controls.Add(this.lblIftttValue1);
            this.pnlIfttt.Controls.Add(this.txtIftttValue1);
            this.pnlIfttt.Controls.Add(this.lblIftttValue2);
            this.pnlIfttt.Controls.Add(this.txtIftttValue2);
            this.pnlIfttt.Controls.Add(this.lblIftttValue3);
            this.pnlIfttt.Controls.Add(this.txtIftttValue3);
            this.pnlIfttt.Location = new System.Drawing.Point(10, 62);
            this.pnlIfttt.Name = "pnlIfttt";
            this.pnlIfttt.Size = new System.Drawing.Size(716, 160);
            this.pnlIfttt.TabIndex = 13;
            // 
            // pnlBlueIris
            // 
            this.pnlBlueIris.Controls.Add(this.lblBiCommand);
            this.pnlBlueIris.Controls.Add(this.cboBiCommand);
            this.pnlBlueIris.Controls.Add(this.lblBiItem);
            this.pnlBlueIris.Controls.Add(this.cboBiItem);
            this.pnlBlueIris.Location = new System.Drawing.Point(10, 62);
            this.pnlBlueIris.Name = "pnlBlueIris";
            this.pnlBlueIris.Size = new System.Drawing.Size(716, 160);
            this.pnlBlueIris.TabIndex = 14;
            // 
            // pnlNest
            // 
            this.pnlNest.Controls.Add(this.lblNestState);
            this.pnlNest.Controls.Add(this.cboNestState);
            this.pnlNest.Controls.Add(this.lblNestTargetTemp);
            this.pnlNest.Controls.Add(this.numNestTargetTemp);
            this.pnlNest.Controls.Add(this.lblNestTargetTempHigh);
            this.pnlNest.Controls.Add(this.numNestTargetTempHigh);
            this.pnlNest.Location = new System.Drawing.Point(10, 62);
            this.pnlNest.Name = "pnlNest";
            this.pnlNest.Size = new System.Drawing.Size(716, 160);
            this.pnlNest.TabIndex = 15;
            // 
            // pnlWemo
            // 
            this.pnlWemo.Controls.Add(this.lblWemoState);
            this.pnlWemo.Controls.Add(this.cboWemoState);
            this.pnlWemo.Location = new System.Drawing.Point(10, 62);
            this.pnlWemo.Name = "pnlWemo";
            this.pnlWemo.Size = new System.Drawing.Size(716, 160);
            this.pnlWemo.TabIndex = 16;
            // 
            // pnlHue
            // 
            this.pnlHue.Controls.Add(this.lblHueType);
            this.pnlHue.Controls.Add(this.cboHueType);
            this.pnlHue.Controls.Add(this.lblHueItem);
            this.pnlHue.Controls.Add(this.cboHueItem);
            this.pnlHue.Controls.Add(this.lblHueState);
            this.pnlHue.Controls.Add(this.cboHueState);
            this.pnlHue.Controls.Add(this.lblHueColor);
            this.pnlHue.Controls.Add(this.cboHueColor);
            this.pnlHue.Controls.Add(this.lblHueBrightness);
            this.pnlHue.Controls.Add(this.numHueBrightness);
            this.pnlHue.Location = new System.Drawing.Point(10, 62);
            this.pnlHue.Name = "pnlHue";
            this.pnlHue.Size = new System.Drawing.Size(716, 160);
            this.pnlHue.TabIndex = 17;
            // 
            // lblCommand
            // 
            this.lblCommand.AutoSize = true;
            this.lblCommand.Location = new System.Drawing.Point(0, 0);
            this.lblCommand.Name = "lblCommand";
            this.lblCommand.Size = new System.Drawing.Size(54, 13);
            this.lblCommand.TabIndex = 0;
            this.lblCommand.Text = "Command";
            // 
            // txtCommand
            // 
            this.txtCommand.Location = new System.Drawing.Point(3, 16);
            this.txtCommand.Name = "txtCommand";
            this.txtCommand.Size = new System.Drawing.Size(450, 20);
            this.txtCommand.TabIndex = 1;
            this.txtCommand.TextChanged += new System.EventHandler(this.txtCommand_TextChanged);
            // 
            // lblParameters
            // 
            this.lblParameters.AutoSize = true;
            this.lblParameters.Location = new System.Drawing.Point(0, 42);
            this.lblParameters.Name = "lblParameters";
            this.lblParameters.Size = new System.Drawing.Size(60, 13);
            this.lblParameters.TabIndex = 2;
            this.lblParameters.Text = "Parameters";
            // 
            // txtParameters
            // 
            this.txtParameters.Location = new System.Drawing.Point(3, 58);
            this.txtParameters.Name = "txtParameters";
            this.txtParameters.Size = new System.Drawing.Size(450, 20);
            this.txtParameters.TabIndex = 3;
            this.txtParameters.TextChanged += new System.EventHandler(this.txtParameters_TextChanged);
            // 
            // lblWorkingPath
            // 
            this.lblWorkingPath.AutoSize = true;
            this.lblWorkingPath.Location = new System.Drawing.Point(0, 84);
            this.lblWorkingPath.Name = "lblWorkingPath";
            this.lblWorkingPath.Size = new System.Drawing.Size(72, 13);
            this.lblWorkingPath.TabIndex = 4;
            this.lblWorkingPath.Text = "Working path";
            // 
            // txtWorkingPath
            // 
            this.txtWorkingPath.Location = new System.Drawing.Point(3, 100);
            this.txtWorkingPath.Name = "txtWorkingPath";
            this.txtWorkingPath.Size = new System.Drawing.Size(450, 20);
            this.txtWorkingPath.TabIndex = 5;
            this.txtWorkingPath.TextChanged += new System.EventHandler(this.txtWorkingPath_TextChanged);
            // 
            // lblPauseSeconds
            // 
            this.lblPauseSeconds.AutoSize = true;
            this.lblPauseSeconds.Location = new System.Drawing.Point(0, 0);
            this.lblPauseSeconds.Name = "lblPauseSeconds";
            this.lblPauseSeconds.Size = new System.Drawing.Size(84, 13);
            this.lblPauseSeconds.TabIndex = 0;
            this.lblPauseSeconds.Text = "Pause (seconds)";
            // 
            // numPauseSeconds
            // 
            this.numPauseSeconds.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.numPauseSeconds.Location = new System.Drawing.Point(3, 16);
            this.numPauseSeconds.Name = "numPauseSeconds";
            this.numPauseSeconds.Size = new System.Drawing.Size(80, 20);
            this.numPauseSeconds.TabIndex = 1;
            this.numPauseSeconds.ValueChanged += new System.EventHandler(this.numPauseSeconds_ValueChanged);
            // 
            // lblRestAddress
            // 
            this.lblRestAddress.AutoSize = true;
            this.lblRestAddress.Location = new System.Drawing.Point(0, 0);
            this.lblRestAddress.Name = "lblRestAddress";
            this.lblRestAddress.Size = new System.Drawing.Size(45, 13);
            this.lblRestAddress.TabIndex = 0;
            this.lblRestAddress.Text = "Address";
            // 
            // txtRestAddress
            // 
            this.txtRestAddress.Location = new System.Drawing.Point(3, 16);
            this.txtRestAddress.Name = "txtRestAddress";
            this.txtRestAddress.Size = new System.Drawing.Size(450, 20);
            this.txtRestAddress.TabIndex = 1;
            this.txtRestAddress.TextChanged += new System.EventHandler(this.txtRestAddress_TextChanged);
            // 
            // lblRestMethod
            // 
            this.lblRestMethod.AutoSize = true;
            this.lblRestMethod.Location = new System.Drawing.Point(460, 0);
            this.lblRestMethod.Name = "lblRestMethod";
            this.lblRestMethod.Size = new System.Drawing.Size(43, 13);
            this.lblRestMethod.TabIndex = 2;
            this.lblRestMethod.Text = "Method";
            // 
            // cboRestMethod
            // 
            this.cboRestMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRestMethod.FormattingEnabled = true;
            this.cboRestMethod.Items.AddRange(new object[] {
            "GET",
            "POST",
            "PUT",
            "DELETE"});
            this.cboRestMethod.Location = new System.Drawing.Point(463, 15);
            this.cboRestMethod.Name = "cboRestMethod";
            this.cboRestMethod.Size = new System.Drawing.Size(90, 21);
            this.cboRestMethod.TabIndex = 3;
            this.cboRestMethod.SelectedIndexChanged += new System.EventHandler(this.cboRestMethod_SelectedIndexChanged);
            // 
            // lblRestContentType
            // 
            this.lblRestContentType.AutoSize = true;
            this.lblRestContentType.Location = new System.Drawing.Point(560, 0);
            this.lblRestContentType.Name = "lblRestContentType";
            this.lblRestContentType.Size = new System.Drawing.Size(69, 13);
            this.lblRestContentType.TabIndex = 4;
            this.lblRestContentType.Text = "Content type";
            // 
            // txtRestContentType
            // 
            this.txtRestContentType.Location = new System.Drawing.Point(563, 16);
            this.txtRestContentType.Name = "txtRestContentType";
            this.txtRestContentType.Size = new System.Drawing.Size(150, 20);
            this.txtRestContentType.TabIndex = 5;
            this.txtRestContentType.TextChanged += new System.EventHandler(this.txtRestContentType_TextChanged);
            // 
            // lblRestBody
            // 
            this.lblRestBody.AutoSize = true;
            this.lblRestBody.Location = new System.Drawing.Point(0, 42);
            this.lblRestBody.Name = "lblRestBody";
            this.lblRestBody.Size = new System.Drawing.Size(31, 13);
            this.lblRestBody.TabIndex = 6;
            this.lblRestBody.Text = "Body";
            // 
            // txtRestBody
            // 
            this.txtRestBody.Multiline = true;
            this.txtRestBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtRestBody.Location = new System.Drawing.Point(3, 58);
            this.txtRestBody.Name = "txtRestBody";
            this.txtRestBody.Size = new System.Drawing.Size(710, 99);
            this.txtRestBody.TabIndex = 7;
            this.txtRestBody.TextChanged += new System.EventHandler(this.txtRestBody_TextChanged);
            // 
            // lblIftttEvent
            // 
            this.lblIftttEvent.AutoSize = true;
            this.lblIftttEvent.Location = new System.Drawing.Point(0, 0);
            this.lblIftttEvent.Name = "lblIftttEvent";
            this.lblIftttEvent.Size = new System.Drawing.Size(35, 13);
            this.lblIftttEvent.TabIndex = 0;
            this.lblIftttEvent.Text = "Event";
            // 
            // txtIftttEvent
            // 
            this.txtIftttEvent.Location = new System.Drawing.Point(3, 16);
            this.txtIftttEvent.Name = "txtIftttEvent";
            this.txtIftttEvent.Size = new System.Drawing.Size(200, 20);
            this.txtIftttEvent.TabIndex = 1;
            this.txtIftttEvent.TextChanged += new System.EventHandler(this.txtIftttEvent_TextChanged);
            // 
            // lblIftttValue1
            // 
            this.lblIftttValue1.AutoSize = true;
            this.lblIftttValue1.Location = new System.Drawing.Point(0, 42);
            this.lblIftttValue1.Name = "lblIftttValue1";
            this.lblIftttValue1.Size = new System.Drawing.Size(43, 13);
            this.lblIftttValue1.TabIndex = 2;
            this.lblIftttValue1.Text = "Value 1";
            // 
            // txtIftttValue1
            // 
            this.txtIftttValue1.Location = new System.Drawing.Point(3, 58);
            this.txtIftttValue1.Name = "txtIftttValue1";
            this.txtIftttValue1.Size = new System.Drawing.Size(200, 20);
            this.txtIftttValue1.TabIndex = 3;
            this.txtIftttValue1.TextChanged += new System.EventHandler(this.txtIftttValue1_TextChanged);
            // 
            // lblIftttValue2
            // 
            this.lblIftttValue2.AutoSize = true;
            this.lblIftttValue2.Location = new System.Drawing.Point(210, 42);
            this.lblIftttValue2.Name = "lblIftttValue2";
            this.lblIftttValue2.Size = new System.Drawing.Size(43, 13);
            this.lblIftttValue2.TabIndex = 4;
            this.lblIftttValue2.Text = "Value 2";
            // 
            // txtIftttValue2
            // 
            this.txtIftttValue2.Location = new System.Drawing.Point(213, 58);
            this.txtIftttValue2.Name = "txtIftttValue2";
            this.txtIftttValue2.Size = new System.Drawing.Size(200, 20);
            this.txtIftttValue2.TabIndex = 5;
            this.txtIftttValue2.TextChanged += new System.EventHandler(this.txtIftttValue2_TextChanged);
            // 
            // lblIftttValue3
            // 
            this.lblIftttValue3.AutoSize = true;
            this.lblIftttValue3.Location = new System.Drawing.Point(420, 42);
            this.lblIftttValue3.Name = "lblIftttValue3";
            this.lblIftttValue3.Size = new System.Drawing.Size(43, 13);
            this.lblIftttValue3.TabIndex = 6;
            this.lblIftttValue3.Text = "Value 3";
            // 
            // txtIftttValue3
            // 
            this.txtIftttValue3.Location = new System.Drawing.Point(423, 58);
            this.txtIftttValue3.Name = "txtIftttValue3";
            this.txtIftttValue3.Size = new System.Drawing.Size(200, 20);
            this.txtIftttValue3.TabIndex = 7;
            this.txtIftttValue3.TextChanged += new System.EventHandler(this.txtIftttValue3_TextChanged);
            // 
            // lblBiCommand
            // 
            this.lblBiCommand.AutoSize = true;
            this.lblBiCommand.Location = new System.Drawing.Point(0, 0);
            this.lblBiCommand.Name = "lblBiCommand";
            this.lblBiCommand.Size = new System.Drawing.Size(54, 13);
            this.lblBiCommand.TabIndex = 0;
            this.lblBiCommand.Text = "Command";
            // 
            // cboBiCommand
            // 
            this.cboBiCommand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBiCommand.FormattingEnabled = true;
            this.cboBiCommand.Items.AddRange(new object[] {
            "Set Profile",
            "Trigger Camera",
            "Set Schedule"});
            this.cboBiCommand.Location = new System.Drawing.Point(3, 15);
            this.cboBiCommand.Name = "cboBiCommand";
            this.cboBiCommand.Size = new System.Drawing.Size(150, 21);
            this.cboBiCommand.TabIndex = 1;
            this.cboBiCommand.SelectedIndexChanged += new System.EventHandler(this.cboBiCommand_SelectedIndexChanged);
            // 
            // lblBiItem
            // 
            this.lblBiItem.AutoSize = true;
            this.lblBiItem.Location = new System.Drawing.Point(160, 0);
            this.lblBiItem.Name = "lblBiItem";
            this.lblBiItem.Size = new System.Drawing.Size(136, 13);
            this.lblBiItem.TabIndex = 2;
            this.lblBiItem.Text = "Profile / camera / schedule";
            // 
            // cboBiItem
            // 
            this.cboBiItem.FormattingEnabled = true;
            this.cboBiItem.Location = new System.Drawing.Point(163, 15);
            this.cboBiItem.Name = "cboBiItem";
            this.cboBiItem.Size = new System.Drawing.Size(200, 21);
            this.cboBiItem.TabIndex = 3;
            this.cboBiItem.TextChanged += new System.EventHandler(this.cboBiItem_TextChanged);
            // 
            // lblNestState
            // 
            this.lblNestState.AutoSize = true;
            this.lblNestState.Location = new System.Drawing.Point(0, 0);
            this.lblNestState.Name = "lblNestState";
            this.lblNestState.Size = new System.Drawing.Size(32, 13);
            this.lblNestState.TabIndex = 0;
            this.lblNestState.Text = "State";
            // 
            // cboNestState
            // 
            this.cboNestState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNestState.FormattingEnabled = true;
            this.cboNestState.Items.AddRange(new object[] {
            "Home",
            "Away",
            "Set Target Temperature"});
            this.cboNestState.Location = new System.Drawing.Point(3, 15);
            this.cboNestState.Name = "cboNestState";
            this.cboNestState.Size = new System.Drawing.Size(180, 21);
            this.cboNestState.TabIndex = 1;
            this.cboNestState.SelectedIndexChanged += new System.EventHandler(this.cboNestState_SelectedIndexChanged);
            // 
            // lblNestTargetTemp
            // 
            this.lblNestTargetTemp.AutoSize = true;
            this.lblNestTargetTemp.Location = new System.Drawing.Point(190, 0);
            this.lblNestTargetTemp.Name = "lblNestTargetTemp";
            this.lblNestTargetTemp.Size = new System.Drawing.Size(38, 13);
            this.lblNestTargetTemp.TabIndex = 2;
            this.lblNestTargetTemp.Text = "Target";
            // 
            // numNestTargetTemp
            // 
            this.numNestTargetTemp.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.numNestTargetTemp.Location = new System.Drawing.Point(193, 16);
            this.numNestTargetTemp.Name = "numNestTargetTemp";
            this.numNestTargetTemp.Size = new System.Drawing.Size(60, 20);
            this.numNestTargetTemp.TabIndex = 3;
            this.numNestTargetTemp.ValueChanged += new System.EventHandler(this.numNestTargetTemp_ValueChanged);
            // 
            // lblNestTargetTempHigh
            // 
            this.lblNestTargetTempHigh.AutoSize = true;
            this.lblNestTargetTempHigh.Location = new System.Drawing.Point(260, 0);
            this.lblNestTargetTempHigh.Name = "lblNestTargetTempHigh";
            this.lblNestTargetTempHigh.Size = new System.Drawing.Size(61, 13);
            this.lblNestTargetTempHigh.TabIndex = 4;
            this.lblNestTargetTempHigh.Text = "Target high";
            // 
            // numNestTargetTempHigh
            // 
            this.numNestTargetTempHigh.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.numNestTargetTempHigh.Location = new System.Drawing.Point(263, 16);
            this.numNestTargetTempHigh.Name = "numNestTargetTempHigh";
            this.numNestTargetTempHigh.Size = new System.Drawing.Size(60, 20);
            this.numNestTargetTempHigh.TabIndex = 5;
            this.numNestTargetTempHigh.ValueChanged += new System.EventHandler(this.numNestTargetTempHigh_ValueChanged);
            // 
            // lblWemoState
            // 
            this.lblWemoState.AutoSize = true;
            this.lblWemoState.Location = new System.Drawing.Point(0, 0);
            this.lblWemoState.Name = "lblWemoState";
            this.lblWemoState.Size = new System.Drawing.Size(32, 13);
            this.lblWemoState.TabIndex = 0;
            this.lblWemoState.Text = "State";
            // 
            // cboWemoState
            // 
            this.cboWemoState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWemoState.FormattingEnabled = true;
            this.cboWemoState.Items.AddRange(new object[] {
            "On",
            "Off",
            "Toggle"});
            this.cboWemoState.Location = new System.Drawing.Point(3, 15);
            this.cboWemoState.Name = "cboWemoState";
            this.cboWemoState.Size = new System.Drawing.Size(100, 21);
            this.cboWemoState.TabIndex = 1;
            this.cboWemoState.SelectedIndexChanged += new System.EventHandler(this.cboWemoState_SelectedIndexChanged);
            // 
            // lblHueType
            // 
            this.lblHueType.AutoSize = true;
            this.lblHueType.Location = new System.Drawing.Point(0, 0);
            this.lblHueType.Name = "lblHueType";
            this.lblHueType.Size = new System.Drawing.Size(31, 13);
            this.lblHueType.TabIndex = 0;
            this.lblHueType.Text = "Type";
            // 
            // cboHueType
            // 
            this.cboHueType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHueType.FormattingEnabled = true;
            this.cboHueType.Items.AddRange(new object[] {
            "Light",
            "Group",
            "Scene"});
            this.cboHueType.Location = new System.Drawing.Point(3, 15);
            this.cboHueType.Name = "cboHueType";
            this.cboHueType.Size = new System.Drawing.Size(100, 21);
            this.cboHueType.TabIndex = 1;
            this.cboHueType.SelectedIndexChanged += new System.EventHandler(this.cboHueType_SelectedIndexChanged);
            // 
            // lblHueItem
            // 
            this.lblHueItem.AutoSize = true;
            this.lblHueItem.Location = new System.Drawing.Point(110, 0);
            this.lblHueItem.Name = "lblHueItem";
            this.lblHueItem.Size = new System.Drawing.Size(27, 13);
            this.lblHueItem.TabIndex = 2;
            this.lblHueItem.Text = "Item";
            // 
            // cboHueItem
            // 
            this.cboHueItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHueItem.FormattingEnabled = true;
            this.cboHueItem.DisplayMember = "name";
            this.cboHueItem.Location = new System.Drawing.Point(113, 15);
            this.cboHueItem.Name = "cboHueItem";
            this.cboHueItem.Size = new System.Drawing.Size(200, 21);
            this.cboHueItem.TabIndex = 3;
            this.cboHueItem.SelectedIndexChanged += new System.EventHandler(this.cboHueItem_SelectedIndexChanged);
            // 
            // lblHueState
            // 
            this.lblHueState.AutoSize = true;
            this.lblHueState.Location = new System.Drawing.Point(320, 0);
            this.lblHueState.Name = "lblHueState";
            this.lblHueState.Size = new System.Drawing.Size(32, 13);
            this.lblHueState.TabIndex = 4;
            this.lblHueState.Text = "State";
            // 
            // cboHueState
            // 
            this.cboHueState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHueState.FormattingEnabled = true;
            this.cboHueState.Items.AddRange(new object[] {
            "On",
            "Off",
            "Toggle",
            "Set Color"});
            this.cboHueState.Location = new System.Drawing.Point(323, 15);
            this.cboHueState.Name = "cboHueState";
            this.cboHueState.Size = new System.Drawing.Size(110, 21);
            this.cboHueState.TabIndex = 5;
            this.cboHueState.SelectedIndexChanged += new System.EventHandler(this.cboHueState_SelectedIndexChanged);
            // 
            // lblHueColor
            // 
            this.lblHueColor.AutoSize = true;
            this.lblHueColor.Location = new System.Drawing.Point(440, 0);
            this.lblHueColor.Name = "lblHueColor";
            this.lblHueColor.Size = new System.Drawing.Size(31, 13);
            this.lblHueColor.TabIndex = 6;
            this.lblHueColor.Text = "Color";
            // 
            // cboHueColor
            // 
            this.cboHueColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHueColor.FormattingEnabled = true;
            this.cboHueColor.DisplayMember = "name";
            this.cboHueColor.Location = new System.Drawing.Point(443, 15);
            this.cboHueColor.Name = "cboHueColor";
            this.cboHueColor.Size = new System.Drawing.Size(150, 21);
            this.cboHueColor.TabIndex = 7;
            this.cboHueColor.SelectedIndexChanged += new System.EventHandler(this.cboHueColor_SelectedIndexChanged);
            // 
            // lblHueBrightness
            // 
            this.lblHueBrightness.AutoSize = true;
            this.lblHueBrightness.Location = new System.Drawing.Point(600, 0);
            this.lblHueBrightness.Name = "lblHueBrightness";
            this.lblHueBrightness.Size = new System.Drawing.Size(56, 13);
            this.lblHueBrightness.TabIndex = 8;
            this.lblHueBrightness.Text = "Brightness";
            // 
            // numHueBrightness
            // 
            this.numHueBrightness.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numHueBrightness.Location = new System.Drawing.Point(603, 16);
            this.numHueBrightness.Name = "numHueBrightness";
            this.numHueBrightness.Size = new System.Drawing.Size(60, 20);
            this.numHueBrightness.TabIndex = 9;
            this.numHueBrightness.ValueChanged += new System.EventHandler(this.numHueBrightness_ValueChanged);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Location = new System.Drawing.Point(592, 500);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Location = new System.Drawing.Point(673, 500);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ButtonEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(760, 535);
            this.Controls.Add(this.grpButton);
            this.Controls.Add(this.grpActions);
            this.Controls.Add(this.grpAction);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ButtonEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Dash Button";
            this.Load += new System.EventHandler(this.ButtonEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numIgnoreMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numIgnoreSeconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFireOnPress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPauseSeconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNestTargetTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNestTargetTempHigh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHueBrightness)).EndInit();
            this.pnlHue.ResumeLayout(false);
            this.pnlHue.PerformLayout();
            this.pnlWemo.ResumeLayout(false);
            this.pnlWemo.PerformLayout();
            this.pnlNest.ResumeLayout(false);
            this.pnlNest.PerformLayout();
            this.pnlBlueIris.ResumeLayout(false);
            this.pnlBlueIris.PerformLayout();
            this.pnlIfttt.ResumeLayout(false);
            this.pnlIfttt.PerformLayout();
            this.pnlRest.ResumeLayout(false);
            this.pnlRest.PerformLayout();
            this.pnlPause.ResumeLayout(false);
            this.pnlPause.PerformLayout();
            this.pnlProgram.ResumeLayout(false);
            this.pnlProgram.PerformLayout();
            this.grpAction.ResumeLayout(false);
            this.grpAction.PerformLayout();
            this.grpActions.ResumeLayout(false);
            this.grpButton.ResumeLayout(false);
            this.grpButton.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
