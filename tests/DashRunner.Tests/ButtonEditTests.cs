// Drives the real ButtonEdit form through its own controls and handlers (reached by reflection),
// with values that validate, so no MessageBox is shown.
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DashRunner.Tests
{
    public class ButtonEditTests
    {
        /// <summary>
        /// Reads a private field of the form by name; a wrong name throws NullReferenceException
        /// instead of returning null.
        /// </summary>
        private static T Field<T>(ButtonEdit form, string name)
        {
            return (T)typeof(ButtonEdit).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// Invokes a private event handler with the form as sender and empty event args, as a
        /// control event would.
        /// </summary>
        private static void Call(ButtonEdit form, string handler)
        {
            typeof(ButtonEdit).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { form, EventArgs.Empty });
        }

        private static DashItem OneProgramButton()
        {
            DashItem di = new DashItem("00-11-22-33-44-55") { name = "Test" };
            di.actions.Add(new DashAction() { seq = 1, description = "first", actionType = "Run a Program", actCommand = "/bin/true" });
            return di;
        }

        /// <summary>
        /// Sets _config and creates the control handles before the Load handler runs, so the editor
        /// opens as it would when shown.
        /// </summary>
        private static ButtonEdit OpenEditor(DashItem di)
        {
            ButtonEdit be = new ButtonEdit(di);
            be._config = new Config();
            be.CreateControl();
            Call(be, "ButtonEdit_Load");
            return be;
        }

        [Fact]
        public void AddPauseMoveUpAndSaveEditTheButtonInPlace()
        {
            DashItem di = OneProgramButton();
            DashAction first = di.actions[0];
            ButtonEdit be = OpenEditor(di);
            try
            {
                // Taken before the add: with one step at seq 1 this is 2, the number the new step
                // must get.
                int expectedSeq = di.GetNextSeq(1);
                Call(be, "btnAddAction_Click");
                Assert.Equal(2, di.actions.Count);
                DashAction added = di.actions[1];
                Assert.Equal(expectedSeq, added.seq);
                Assert.Same(added, Field<object>(be, "_currentAction"));

                // The three edits are read back from the action itself, so the controls write
                // through to _currentAction without a save.
                Field<ComboBox>(be, "cboActionType").SelectedItem = "Pause";
                Field<NumericUpDown>(be, "numPauseSeconds").Value = 5;
                Field<TextBox>(be, "txtDescription").Text = "wait";
                Assert.Equal("Pause", added.actionType);
                Assert.Equal(5, added.pauseSeconds);
                Assert.Equal("wait", added.description);

                // Moving the added step up swaps both seq values (2 becomes 1, 1 becomes 2), and
                // list row 0, column 3, then shows its description.
                Call(be, "btnMoveUp_Click");
                Assert.Same(added, di.actions[0]);
                Assert.Same(first, di.actions[1]);
                Assert.Equal(1, added.seq);
                Assert.Equal(2, first.seq);
                Assert.Equal("wait", Field<ListView>(be, "lvActions").Items[0].SubItems[3].Text);

                Field<TextBox>(be, "txtName").Text = "Renamed";
                // Save copies txtName into the item and sets _changesMade; both steps are valid,
                // so ValidateActions gives an empty string.
                Call(be, "btnSave_Click");
                Assert.True(be._changesMade);
                Assert.Equal("Renamed", di.name);
                Assert.Equal("", di.ValidateActions());
            }
            finally
            {
                be.Dispose();
            }
        }

        [Fact]
        public void CancelLeavesChangesMadeFalse()
        {
            ButtonEdit be = OpenEditor(OneProgramButton());
            try
            {
                // Cancelling straight after opening must not mark the button as changed.
                Call(be, "btnCancel_Click");
                Assert.False(be._changesMade);
            }
            finally
            {
                be.Dispose();
            }
        }
    }
}
