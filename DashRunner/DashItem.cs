/*
 * DashItem holds one device's settings and the actions it runs, each tagged by the press count
 * that fires it (fireOnPress) and its order within that count (seq). RegisterPress counts presses
 * and cycles lastPressNumber from 1 up to the highest fireOnPress among the actions, then back to
 * 1. MoveActionUp and MoveActionDown swap seq with a neighbour in the same press group and then
 * re-sort the list, and RenumberSequences closes gaps in seq. ValidateActions checks the required
 * fields for each action type and returns the problems as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DashRunner
{
    public class DashItem
    {
        public DashItem()
        {
            this.name = "";
            this.macAddress = "";
            this.ipAddress = "";
            this.actions = new List<DashAction>();
            // DateTime.MinValue is earlier than any other DateTime, so comparing a time against
            // ignoreUntil finds it already passed.
            lastPress = DateTime.Now;
            ignoreUntil = DateTime.MinValue;
            ignoreSeconds = 0;
            ignoreMinutes = 0;
            lastPressNumber = 0;
            // Starts at 1, the floor that GetMaxPressesChecked never drops below.
            maxPressesChecked = 1;
            timesPressed = 0;
            enabled = true;
            playSoundOnPress = false;
            logFile = "";
        }

        public DashItem(string MacAddress)
        {
            this.macAddress = MacAddress;
            this.ipAddress = "";
            this.actions = new List<DashAction>();
            lastPress = DateTime.Now;
            ignoreUntil = DateTime.MinValue;
            ignoreSeconds = 0;
            ignoreMinutes = 0;
            lastPressNumber = 0;
            maxPressesChecked = 1;
            timesPressed = 0;
            enabled = true;
            playSoundOnPress = false;
            logFile = "";
        }

        public string name { get; set; }
        public string macAddress { get; set; }
        public string ipAddress { get; set; }
        public bool enabled { get; set; }
        public DateTime lastPress { get; set; }
        public DateTime ignoreUntil { get; set; }
        public List<DashAction> actions { get; set; }
        public short ignoreMinutes { get; set; }
        public short ignoreSeconds { get; set; }
        /// <summary>
        /// Position within the current press cycle, from 1 to maxPressesChecked once a press has
        /// been registered.
        /// </summary>
        public short lastPressNumber { get; set; }
        public short maxPressesChecked { get; set; }
        /// <summary>
        /// Running total of presses; as a short, incrementing past 32767 wraps to a negative value
        /// in the default unchecked context.
        /// </summary>
        public short timesPressed { get; set; }
        public bool playSoundOnPress { get; set; }
        public string logFile { get; set; }

        /// <summary>
        /// Example: actions with fireOnPress 1 and 3 give a maximum of 3, so lastPressNumber runs
        /// 1, 2, 3, and the fourth press makes it 4, which resets it to 1. With no actions the
        /// maximum stays 1, so every press is number 1.
        /// </summary>
        public void RegisterPress(DateTime whenPressed)
        {
            timesPressed++;
            lastPress = whenPressed;
            lastPressNumber++;
            // GetMaxPressesChecked only raises the field, so it is reset here first; otherwise a
            // higher press count from a removed action would persist.
            maxPressesChecked = 1;
            GetMaxPressesChecked();

            // reset counter (for multiple sequences)
            if (lastPressNumber > maxPressesChecked)
                lastPressNumber = 1;
        }

        /// <summary>
        /// Raises maxPressesChecked to the largest fireOnPress but never lowers it, so callers
        /// reset it first to get the current maximum.
        /// </summary>
        public int GetMaxPressesChecked()
        {
            foreach (DashAction da in actions)
                if (da.fireOnPress > maxPressesChecked)
                    maxPressesChecked = (short)da.fireOnPress;

            return maxPressesChecked;
        }

        /// <summary>
        /// Example: moving seq 3 up gives the seq 2 action in the same press group seq 3 and this
        /// action seq 2. If no seq 2 exists, this action still drops to seq 2.
        /// </summary>
        public void MoveActionUp(DashAction da)
        {
            if (da.seq == 1)
                return;
            DashAction previous = actions.FirstOrDefault(a => a.fireOnPress == da.fireOnPress && a.seq == da.seq - 1);
            if (previous != null)
                previous.seq = da.seq;
            da.seq -= 1;
            // Reorders by press number, then by seq within each press group.
            this.actions = actions.OrderBy(o => o.fireOnPress).ThenBy(o => o.seq).ToList();
        }

        /// <summary>
        /// The guard compares against the group's highest seq, which is GetNextSeq minus 1.
        /// </summary>
        public void MoveActionDown(DashAction da)
        {
            // The last action of its press group stays where it is.
            if (da.seq == GetNextSeq(da.fireOnPress) - 1)
                return;
            DashAction next = actions.FirstOrDefault(a => a.fireOnPress == da.fireOnPress && a.seq == da.seq + 1);
            if (next != null)
                next.seq = da.seq;
            da.seq += 1;
            this.actions = actions.OrderBy(o => o.fireOnPress).ThenBy(o => o.seq).ToList();
        }

        /// <summary>
        /// Returns one past the highest seq among actions with this press number, or 1 if there are
        /// none; seqs 1, 2 and 4 give 5.
        /// </summary>
        public int GetNextSeq(int fireNo)
        {
            int seq = 0;
            foreach (DashAction da in this.actions)
            {
                if (da.fireOnPress == fireNo && da.seq > seq)
                    seq = da.seq;
            }
            return seq + 1;
        }

        /// <summary>
        /// Assigns seq 1, 2, 3 and so on within each press group from 1 to the maximum, keeping the
        /// existing relative order; seqs 2 and 5 in one group become 1 and 2. Actions whose
        /// fireOnPress lies outside that range keep their seq.
        /// </summary>
        public void RenumberSequences()
        {
            // Get the highest numbered fire action
            this.GetMaxPressesChecked();
            // Sorting by seq first is what lets the loop below keep the existing order inside each
            // group; List.Sort is unstable, so actions with equal seq may end up in either order.
            this.actions.Sort((x, y) => x.seq.CompareTo(y.seq));
            for (int i = 1; i <= maxPressesChecked; i++)
            {
                int newSeq = 1;
                // loop through all actions, if fireOnPress = i
                foreach (DashAction da in this.actions)
                {
                    if (da.fireOnPress == i)
                    {                        
                        da.seq = newSeq;
                        newSeq++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns one line per problem found, or an empty string when all actions pass. A null
        /// command counts as missing; any other action field read here that is null throws.
        /// </summary>
        public string ValidateActions()
        {
            StringBuilder sb = new StringBuilder();
            // Validate all actions
            foreach (DashAction da in actions)
            {
                // Types with no case, and Nest Thermostat, add nothing to the report.
                switch (da.actionType)
                {
                    case "Run a Program":
                        if (String.IsNullOrEmpty(da.actCommand))
                            sb.AppendLine(String.Format("{0}, Seq {1}: >> Command missing!", name, da.seq));
                        break;
                    case "Send Email":
                        if (da.emlTo.Length == 0)
                            sb.AppendLine(String.Format("{0}, Seq {1}: >> Recipient missing!", name, da.seq));
                        if (da.emlSubject.Length == 0)
                            sb.AppendLine("Email subject missing!");
                        break;
                    case "Pause":
                        // Only exactly zero is reported here.
                        if (da.pauseSeconds == 0)
                            sb.AppendLine(String.Format("{0}, Seq {1}: >> Pause is set to zero seconds!", name, da.seq));
                        break;
                    case "Send Text":
                        if(da.smsGateway.Length==0)
                            sb.AppendLine(String.Format("{0}, Seq {1}: >> Missing SMS Gateway!", name, da.seq));
                        if (da.smsNumber.Length == 0)
                            sb.AppendLine(String.Format("{0}, Seq {1}: >> Missing recipient phone number!", name, da.seq));
                        if (da.smsMessage.Length == 0)
                            sb.AppendLine(String.Format("{0}, Seq {1}: >> Empty text message!", name, da.seq));
                        break;
                    case "WeMo Switch":
                        if (da.wemoState.Length == 0)
                            sb.AppendLine(String.Format("{0}, Seq {1}: >> Missing WeMo switch setting!", name, da.seq));
                        break;
                    case "Hue Lighting":
                        if (da.hueType.Length == 0)
                            sb.AppendLine(String.Format("{0}, Seq {1}: >> Invalid Hue action type!", name, da.seq));
                        // A Scene needs no item id.
                        if (da.hueItemId.Length == 0 && da.hueType != "Scene")
                            sb.AppendLine(String.Format("{0}, Seq {1}: No Hue item selected!", name, da.seq));
                        // A colour is required only when the state is Set Color and a Hue type is
                        // set.
                        if (da.hueType.Length > 0 && da.hueState == "Set Color" && da.hueGamut.Length == 0)
                            sb.AppendLine(String.Format("{0}, Seq {1}: >> Missing Hue color!", name, da.seq));
                        break;
                    case "Nest Thermostat":
                        break;
                }
            }

            return sb.ToString();
        }
    }
}
