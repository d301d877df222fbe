/*
 * Holds the settings for one configurable action as a plain data object. The action's kind is a
 * string, and there are separate property groups, named by prefix, for each kind. Nothing here
 * validates or runs anything, so whatever reads these values decides which group applies.
 */
using NetUtils;
using System;

namespace DashRunner
{
    public class DashAction
    {
        /// <summary>
        /// Gives each new action a fresh GUID string plus a default value for most properties.
        /// actCommand, actParameters, actWorkingPath, seq and the Last-suffixed Int16 and profile
        /// fields are left out and keep their type defaults.
        /// </summary>
        public DashAction()
        {
            guidId = Guid.NewGuid().ToString();
            description = "";
            actionType = "Run a Program";
            pauseSeconds = 0;
            fireOnPress = 1;
            hueItemId = "0";
            hueType = "Group";
            hueState = "Off";
            // Kept as bracketed text, not numbers, so any parsing happens wherever it is read.
            hueGamut = "[0.3227,0.329]";
            hueColorName = "White";
            hueBrightness = 255;
            hueSaturation = 255;
            emlTo = "";
            emlSubject = "";
            emlBody = "";
            // The gateway and carrier defaults are set separately, and nothing in this class keeps
            // them in step.
            smsGateway = "@vtext.com";
            smsNumber = "";
            smsMessage = "";
            wemoState = "On";
            wemoStateLast = "";
            smsCarrier = "Verizon Wireless";
            nestState = "Home";
            nestTargetTemp = 72;
            nestTargetTempHigh = 75;
            biCommand = "Set Profile";
            biItemId = "";
            // Together with endHour this gives an "HH:mm" text window covering the whole day by
            // default.
            startHour = "00:00";
            endHour = "23:59";
            iftttEvent = "";
            iftttValue1 = "";
            iftttValue2 = "";
            iftttValue3 = "";
            // Created here so that default-built actions never have a null restReq.
            restReq = new RestReq();
        }

        /// <summary>
        /// Only the id is set, so strings and restReq stay null and numbers stay 0. Callers must
        /// fill in anything they need.
        /// </summary>
        public DashAction(string GuidId)
        {
            this.guidId = GuidId;
        }

        public string guidId { get; set; }
        public string description { get; set; }
        public int seq { get; set; }
        public string actionType { get; set; }
        public string actCommand { get; set; }
        public string actParameters { get; set; }
        public string actWorkingPath { get; set; }
        public string hueType { get; set; }
        public string hueItemId { get; set; }
        public string hueState { get; set; }
        public string hueGamut { get; set; }
        public string hueColorName { get; set; }
        public int hueBrightness { get; set; }
        public int hueSaturation { get; set; }
        public int pauseSeconds { get; set; }
        public int fireOnPress { get; set; }
        public string emlTo { get; set; }
        public string emlSubject { get; set; }
        public string emlBody { get; set; }
        public string smsNumber { get; set; }
        public string smsMessage { get; set; }
        public string smsGateway { get; set; }
        public string smsCarrier { get; set; }
        public string wemoState { get; set; }
        public string wemoStateLast { get; set; }
        public string nestState { get; set; }
        /// <summary>
        /// Int16 holds −32768 to 32767, and the defaults of 72 and 75 fit easily.
        /// </summary>
        public Int16 nestTargetTemp { get; set; }
        public Int16 nestTargetTempHigh { get; set; }
        public Int16 nestTargetTempLast { get; set; }
        public Int16 nestTargetTempHighLast { get; set; }
        public string biCommand { get; set; }
        public string biItemId { get; set; }
        public string biProfileLast { get; set; }
        public string startHour { get; set; }
        public string endHour { get; set; }
        public string iftttEvent { get; set; }
        public string iftttValue1 { get; set; }
        public string iftttValue2 { get; set; }
        public string iftttValue3 { get; set; }
        public RestReq restReq { get; set; }

    }

}
