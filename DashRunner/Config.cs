/*
 * Holds the application settings and the list of DashItem buttons, and saves them to configFile as
 * XML through XmlSerializer. SaveConfig blanks the WeMo response fields, sets or removes the
 * per-user Windows Run registry entry to match startWithWindows, and collects each item's
 * validation text into validationErrors. It then serializes the whole object to the file.
 * LoadCleanup moves values from the flat legacy properties into the nested device objects,
 * rebuilds each item's log path, fills action defaults and sorts each item's actions by seq.
 */
using System;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;
using NetUtils;

namespace DashRunner
{        
    public class Config
    {
        /// <summary>
        /// Every string starts empty and every object or list starts new. XmlSerializer needs this
        /// parameterless constructor, and LoadCleanup reads .Length on these strings, so they must
        /// not be null when the file lacks them.
        /// </summary>
        public Config()
        {
            hueUser = "";
            hueBridgeIp = "";
            minimizeToTray = false;
            startWithWindows = false;
            autoStartRunning = false;
            startMinimized = false;
            wemoIp = "";
            biIpAndPort = "";
            biUserName = "";
            biPassword = "";
            validationErrors = "";
            dataDirectory = "";
            items = new List<DashItem>();
            nestThermostat = new NestThermostat();
            iftttMakerChannel = new IFTTTMakerChannel();
            hueBridge = new HueBridge();
            wemoSwitch = new WeMoSwitch();
            blueIris = new BlueIris();
        }
                             
        /// <summary>
        /// Being a public property, configFile is written into the XML along with the settings.
        /// </summary>
        public string configFile { get; set; }                                  
        /// <summary>
        /// hueUser, hueBridgeIp, wemoIp and the bi properties are legacy flat settings; LoadCleanup
        /// copies them into the nested objects and blanks them.
        /// </summary>
        public string hueUser { get; set; }
        public string hueBridgeIp { get; set; }
        public string wemoIp { get; set; }
        public bool minimizeToTray { get; set; }
        public bool startWithWindows { get; set; }
        public bool startMinimized { get; set; }
        public bool autoStartRunning { get; set; }
        public string biIpAndPort { get; set; }
        public string biUserName { get; set; }
        public string biPassword { get; set; }
        public List<DashItem> items { get; set; }
        public NestThermostat nestThermostat { get; set; }
        public string validationErrors { get; set; }
        public IFTTTMakerChannel iftttMakerChannel { get; set; }
        public HueBridge hueBridge { get; set;}
        public WeMoSwitch wemoSwitch { get; set; }
        public BlueIris blueIris { get; set; }
        public string dataDirectory { get; set; }

        public bool SaveConfig()
        {
            // Save the config file
            wemoSwitch.responseStatusBody = "";
            // Blanking the three WeMo response fields keeps the last request's results out of the
            // saved file.
            wemoSwitch.responseStatusCode = "";
            wemoSwitch.responseStatusDescription = "";

            var serializer = new XmlSerializer(typeof(Config));
            // Opening the StreamWriter creates or truncates configFile here, before the registry
            // and validation steps run.
            var writer = new StreamWriter(this.configFile);

            // save to start with windows 
            RegistryKey runOnBoot = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);

            // The Run value named DashRunner points at the running executable. Passing false to
            // DeleteValue means no exception when the value is already absent.
            if (startWithWindows)
            {
                runOnBoot.SetValue("DashRunner", Application.ExecutablePath);
            }
            else
            {
                runOnBoot.DeleteValue("DashRunner", false);
            }
            runOnBoot.Close();

            // validate all actions
            validationErrors = "";
            // Errors are gathered but do not stop the save. An empty items list leaves
            // validationErrors empty.
            foreach (var button in items)
            {
                validationErrors += button.ValidateActions();
            }

            try
            {
                serializer.Serialize(writer, this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
            writer.Close();

            // Always returns true; failures surface only as exceptions.
            return true;
        }

        /// <summary>
        /// finally, close the door on all the old settings.
        /// </summary>
        /// <returns></returns>
        public bool LoadCleanup()
        {
            // cleanup from old structure
            if (this.hueUser.Length > 0 && this.hueBridge.hueUser.Length == 0)
            {
                // Each migration runs only when the legacy value is non-empty and the nested
                // target is empty, so a migrated setting is never overwritten. For example,
                // hueUser "abc" with an empty hueBridge.hueUser moves "abc" across and blanks the
                // legacy field.
                this.hueBridge.hueUser = this.hueUser;
                this.hueUser = "";
                this.hueBridge.hueBridgeIp = this.hueBridgeIp;
                this.hueBridgeIp = "";
            }
            
            // wemo load from old setting
            if (this.wemoIp.Length > 0 && this.wemoSwitch.ipAddress.Length == 0)
            {
                this.wemoSwitch.ipAddress = this.wemoIp;
                this.wemoIp = "";
            }

            // cleanup from old structure
            if (this.biIpAndPort.Length > 0 && this.blueIris.ipAndPort.Length == 0)
            {
                this.blueIris.ipAndPort = this.biIpAndPort;
                this.biIpAndPort = "";
                this.blueIris.userName = this.biUserName;
                this.biUserName = "";
                this.blueIris.password = this.biPassword;
                this.biPassword = "";
            }

            // The log path is dataDirectory concatenated directly with the MAC minus hyphens, so
            // "00-11-22-33-44-55" gives "ButtonLog_001122334455.txt" appended to dataDirectory.
            // Actions are then reordered by ascending seq.
            foreach (var i in items)
            {
                // we need to set some things from the old version of software...
                i.logFile = string.Format("{0}ButtonLog_{1}.txt", this.dataDirectory, i.macAddress.Replace("-", ""));

                // make sure defaults are set
                foreach (var a in i.actions)
                {
                    // A fireOnPress of 0 is treated as unset and becomes 1. Empty hours become the
                    // full-day window 00:00 to 23:59.
                    if (a.fireOnPress == 0)
                    {
                        a.fireOnPress = 1;
                    }

                    if (a.startHour.Length == 0)
                    {
                        a.startHour = "00:00";
                    }

                    if (a.endHour.Length == 0)
                    {
                        a.endHour = "23:59";
                    }
                }
                // now sort the actions...
                i.actions = i.actions.OrderBy(o => o.seq).ToList();
            }

            // Always returns true.
            return true;
        }
    }
}
