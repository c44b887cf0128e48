/*
 * Loads and saves the agent's ini settings file, which sits in the application base directory.
 * LoadIniNode parses the file and returns its "default" section, and ReadConfig turns that section
 * into IniSettings, filling in a default for any missing key. Saving goes through the shared
 * _iniData list: Update adds or replaces entries, and Save writes the whole list to the file.
 * Because _iniData lives as long as the instance, a key set once is written again by later saves.
 * SaveIniSettings also writes a smaller .bak copy, and GetConfig falls back to RestoreBackup when
 * reading fails.
 */
using Ralvorix.Echo.Client.IBL;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Globalization;
using Ralvorix.Echo.Client.Tools;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Echo.Server.Domain.Model;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.ELinq;

namespace Ralvorix.Echo.Client.BL
{
    public class IniFileManagerCore : IIniFileManager
    {
        private const string BackupExtension = "bak";
        /// <summary>
        /// LoadIniNode returns only the section with this name. Save and the backup write the
        /// header "[default]" so that their files read back.
        /// </summary>
        private const string Section = "default";

        private readonly string _path;
        /// <summary>
        /// The list order is the order of first insertion, and Save writes the lines in that order.
        /// </summary>
        private readonly DataItemList _iniData = new DataItemList();

        public IniFileManagerCore( string iniPath = "LsAgent.ini")
        {
            // A relative name is resolved against the application base directory, not the working
            // directory. A rooted iniPath replaces the base, because Path.Combine drops the first
            // part in that case.
            _path = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, iniPath)).FullName;
        }

        public void Update(string key, string value)
        {
            AddOrReplace(_iniData, new DataItem { Key = key, Value = value });
        }

        /// <summary>
        /// An existing key is replaced in its current position, so file order does not change. Keys
        /// are compared case-sensitively, so "port" and "Port" are two entries.
        /// </summary>
        public void AddOrReplace(DataItemList list, DataItem item)
        {
            var index = list.FindIndex(n => n.Key.Equals(item.Key));
            if (index != -1)
            {
                list[index] = item;
            }
            else
            {
                list.Add(item);
            }
        }

        public void Save()
        {
            // File.CreateText truncates the file, so any key on disk that is not in _iniData is
            // lost. This is why SaveIniSettings copies Server, Port and Sudo from the file first.
            using (var sw = File.CreateText(_path))
            {
                sw.WriteLine("[default]");
                foreach (var item in _iniData)
                {
                    sw.WriteLine(item.Key + "=" + item.Value);
                }
            }
        }

        public IniSettings ReadConfig(ININode iniNode)
        {
            // A flag is true only for the exact text "1". Enabled is on when the key is missing,
            // and the other flags are off. A missing or non-numeric Port gives 9524, so "Port=abc"
            // reads as 9524.
            var iniSettings = new IniSettings
            {
                Enabled = (iniNode.Get("Enabled") ?? "1") == "1",
                ComputerName = iniNode.Get("ComputerName") ?? "",
                Server = iniNode.Get("Server") ?? "",
                Port = int.TryParse(iniNode.Get("Port"), out int port) ? port : 9524,
                Version = iniNode.Get("Version") ?? "",
                Sudo = iniNode.Get("Sudo") ?? "",
                SudoPass = iniNode.Get("SudoPass") ?? "public",
                SslNoFallback = iniNode.Get("SslNoFallback") == "1",
                ForceScan = (iniNode.Get("ForceScan") ?? "0") == "1",
                UseRelayAccUrl = (iniNode.Get("UseRelayAccUrl") ?? "0") == "1",
                UseRelayPrd2Url = (iniNode.Get("UseRelayPrd2Url") ?? "0") == "1",
                OverrideRelayUrl = iniNode.Get("OverrideRelayUrl") ?? "",
                WriteScanToFile = (iniNode.Get("WriteScanToFile") ?? "0") == "1"
            };
            // An empty or badly formed GUID gives Guid.Empty instead of an exception.
            try
            {
                var agentkeyStr = iniNode.Get("AgentKey") ?? "";
                iniSettings.AgentKey = Guid.Parse(agentkeyStr.Length > 0 ? agentkeyStr : Guid.Empty.ToString());
            }
            catch
            {
                iniSettings.AgentKey = Guid.Empty;
            }
            try
            {
                var assetIdStr = iniNode.Get("AssetId") ?? "";
                iniSettings.AssetId = Guid.Parse(assetIdStr.Length > 0 ? assetIdStr : Guid.Empty.ToString());
            }
            catch
            {
                iniSettings.AssetId = Guid.Empty;
            }
            if (!string.IsNullOrEmpty(iniSettings.Server))
            {
                iniSettings.Url = string.Format("https://{0}:{1}", iniSettings.Server, iniSettings.Port);
            }
            try
            {
                // LastScan and LastSent are stored as UTC tick counts, the same form that
                // SaveIniSettings writes.
                var lastScanStr = iniNode.Get("LastScan");
                iniSettings.LastScan = !string.IsNullOrEmpty(lastScanStr) ? new DateTime(long.Parse(lastScanStr), DateTimeKind.Utc) : (DateTime?)null;
            }
            catch
            {
                iniSettings.LastScan = null;
            }
            try
            {
                var lastSentStr = iniNode.Get("LastSent");
                iniSettings.LastSent = !string.IsNullOrEmpty(lastSentStr) ? new DateTime(long.Parse(lastSentStr), DateTimeKind.Utc) : (DateTime?)null;
            }
            catch
            {
                iniSettings.LastSent = null;
            }
            try
            {
                var status = (iniNode.Get("Status") ?? "Undefined");
                // Status is parsed by enum member name and is case-sensitive. An unknown name or
                // one that fails to parse gives Undefined.
                iniSettings.Status = (LsAgentStatus) Enum.Parse(typeof(LsAgentStatus), status);
            }
            catch
            {
                iniSettings.Status = LsAgentStatus.Undefined;
            }
            return iniSettings;
        }

        public IniSettings LoadConfig()
        {
            Logger.Info("Reading ini file.");
            var iniFile = LoadIniNode(_path);
            return ReadConfig(iniFile);
        }

        /// <summary>
        /// The flag is true when the first load works, and also when it works after a backup
        /// restore. It is false when there was no backup, and then the settings come from the
        /// second load. If the restore or the second load throws, it returns new IniSettings with
        /// false.
        /// </summary>
        public (IniSettings settings, bool restored) GetConfig()
        {
            try
            {
                return (LoadConfig(), true);
            }
            catch (Exception ex)
            {
                Logger.Error("Something went wrong while reading ini file: " + ex.Message);
                try
                {
                    var restored = RestoreBackup();
                    // RestoreBackup rewrites the main file when a backup exists, so this second
                    // load reads the restored contents.
                    return (LoadConfig(), restored);
                }
                catch (Exception backupEx)
                {
                    Logger.Error("Could not restore backup: " + backupEx.Message);
                    return (new IniSettings(), false);
                }
            }
        }

        /// <summary>
        /// Server and Port are read again from the file on disk, not taken from settings, so this
        /// method does not save changes to them. The Sudo keys are kept only if they are present in
        /// the file. A failed save is logged and rethrown before the backup step, so a backup is
        /// written only after a good save.
        /// </summary>
        public void SaveIniSettings(IniSettings settings)
        {
            try
            {
                Logger.Info("Saving ini settings");
                var iniData = LoadIniNode(_path);
                Update("Server", iniData.Get("Server"));
                Update("Port", iniData.Get("Port"));
                if (iniData.Get("Sudo") != null)
                {
                    Update("Sudo", iniData.Get("Sudo"));
                }
                if (iniData.Get("SudoPass") != null)
                {
                    Update("SudoPass", iniData.Get("SudoPass"));
                }
                // An empty AgentKey is written as an empty string, which ReadConfig reads back as
                // Guid.Empty.
                Update("AgentKey", settings.AgentKey != Guid.Empty ? settings.AgentKey.ToString() : string.Empty);
                Update("Enabled", settings.Enabled ? "1" : "0");
                Update("AssetId", settings.AssetId.ToString());
                Update("ComputerName", settings.ComputerName);
                // Ticks use the invariant culture so that long.Parse in ReadConfig gets plain
                // digits back.
                Update("LastScan", settings.LastScan.HasValue ? settings.LastScan.Value.Ticks.ToString(CultureInfo.InvariantCulture) : string.Empty);
                Update("LastSent", settings.LastSent.HasValue ? settings.LastSent.Value.Ticks.ToString(CultureInfo.InvariantCulture) : string.Empty);
                Update("Status", settings.Status.ToString());
                Update("Version", settings.Version);
                // Flags are always written, as "1" when set and "0" otherwise.
                Update("SslNoFallback", settings.SslNoFallback ? "1" : "0");
                Update("ForceScan", settings.ForceScan ? "1" : "0");
                Update("WriteScanToFile", settings.WriteScanToFile ? "1" : "0");
                Update("UseRelayAccUrl", settings.UseRelayAccUrl ? "1" : "0");
                Update("UseRelayPrd2Url", settings.UseRelayPrd2Url ? "1" : "0");
                // Written also when empty, so a removed override does not come back from memory.
                Update("OverrideRelayUrl", settings.OverrideRelayUrl);

                Save();
            }
            catch (Exception e)
            {
                Logger.Error("Could not save the ini file: " + e.Message);
                throw;
            }
            CreateIniBackup();
        }

        /// <summary>
        /// Writes only six keys, taken from _iniData, to the backup. Any error is logged and
        /// swallowed, so a save still succeeds when the backup cannot be written.
        /// </summary>
        private void CreateIniBackup()
        {
            Logger.Info("Creating ini backup.");
            try
            {
                using (var sw = File.CreateText(_path + ".bak"))
                {
                    sw.WriteLine("[default]");
                    sw.WriteLine("Server=" + _iniData.Find(k => k.Key == "Server").Value);
                    sw.WriteLine("Port=" + _iniData.Find(k => k.Key == "Port").Value);
                    sw.WriteLine("AgentKey=" + _iniData.Find(k => k.Key == "AgentKey").Value);
                    sw.WriteLine("AssetId=" + _iniData.Find(k => k.Key == "AssetId").Value);
                    sw.WriteLine("Enabled=" + _iniData.Find(k => k.Key == "Enabled").Value);
                    sw.WriteLine("Version=" + _iniData.Find(k => k.Key == "Version").Value);
                }
            }
            catch (Exception e)
            {
                Logger.Error("Could not create ini backup file: " + e.Message);
            }
        }

        /// <summary>
        /// Rebuilds the main file from the backup. Enabled is off unless the backup itself holds an
        /// Enabled value, and keys missing from the backup fall back to IniSettings defaults. It
        /// returns true only when the backup had a "default" section. A parse error in the backup
        /// throws out of this method.
        /// </summary>
        public bool RestoreBackup()
        {
            Logger.Info("Restoring ini file from backup.");
            var restored = false;
            var settings = new IniSettings();
            // A missing backup is not loaded, since LoadIniNode would create an empty one; it
            // shows up as a null node rather than an exception.
            var iniBackup = File.Exists(_path + ".bak") ? LoadIniNode(_path + ".bak") : null;
            if (iniBackup == null)
            {
                Logger.Warn("No valid backup file found.");
                // Without a backup the main file is left as it is, not rewritten disabled with no
                // server.
                return restored;
            }
            else
            {
                restored = true;
                settings.Enabled = false;
                settings.Server = iniBackup.Get("Server");
                settings.Version = iniBackup.Get("Version");
                UpdateSettingsWithBackup(iniBackup, settings);
            }
            // A Port that was not restored is written as an empty value, which ReadConfig then
            // reads as 9524.
            Update("Server", settings.Server);
            Update("Port", settings.Port != default(int) ? settings.Port.ToString() : string.Empty);
            Update("AgentKey", settings.AgentKey != Guid.Empty ? settings.AgentKey.ToString() : string.Empty);
            Update("Enabled", settings.Enabled ? "1" : "0");
            Update("AssetId", settings.AssetId.ToString());
            Update("ComputerName", settings.ComputerName);
            Update("LastScan", settings.LastScan.HasValue ? settings.LastScan.Value.Ticks.ToString(CultureInfo.InvariantCulture) : string.Empty);
            Update("LastSent", settings.LastSent.HasValue ? settings.LastSent.Value.Ticks.ToString(CultureInfo.InvariantCulture) : string.Empty);
            Update("Status", settings.Status.ToString());
            Update("Version", settings.Version);
            // A flag that is not set is not written, so any value already in _iniData for that key
            // is kept.
            if (settings.ForceScan)
            {
                Update("ForceScan", "1");
            }
            if (settings.WriteScanToFile)
            {
                Update("WriteScanToFile", "1");
            }
            if (settings.UseRelayAccUrl)
            {
                Update("UseRelayAccUrl", "1");
            }
            if (settings.UseRelayPrd2Url)
            {
                Update("UseRelayPrd2Url", "1");
            }
            if (!string.IsNullOrWhiteSpace(settings.OverrideRelayUrl))
            {
                Update("OverrideRelayUrl", settings.OverrideRelayUrl);
            }
            Save();
            return restored;
        }

        /// <summary>
        /// Empty values leave the setting as it is. Enabled is true only for the integer 1. Text
        /// that is not a number or a GUID throws.
        /// </summary>
        private static void UpdateSettingsWithBackup(ININode node, IniSettings settings)
        {
            if (!node.Get("Port").IsNullOrEmpty())
            {
                settings.Port = int.Parse(node.Get("Port"));
            }
            if (!node.Get("AgentKey").IsNullOrEmpty())
            {
                settings.AgentKey = Guid.Parse(node.Get("AgentKey"));
            }

            if (!node.Get("AssetId").IsNullOrEmpty())
            {
                settings.AssetId = Guid.Parse(node.Get("AssetId"));
            }
            if (!node.Get("Enabled").IsNullOrEmpty())
            {
                settings.Enabled = int.Parse(node.Get("Enabled")) == 1;
            }
        }

        /// <summary>
        /// If the file does not exist, it is created with only the "[default]" header, so reading a
        /// missing path leaves that file in place. The result is null when there is no default
        /// section. Lines before the first section are ignored. Only the line is trimmed, so "Port
        /// = 1" gives the key "Port " with the value " 1".
        /// </summary>
        public ININode LoadIniNode(string path)
        {
            var sections = new List<KeyValuePair<string, ININode>>();
            FileInfo fi = new FileInfo(path);

            if (!File.Exists(path)) 
            {
                using (var sw = File.CreateText(path))
                {
                    sw.WriteLine("[default]");
                }
            }

            using (var stream = fi.OpenRead())
            {
                using (var r = new StreamReader(stream))
                {
                    string line;
                    ININode current = null;
                    while ((line = r.ReadLine()) != null)
                    {
                        line = line.Trim();
                        var chars = line.ToCharArray();
                        if (chars.Length == 0 || chars[0] == ';') // Empty line or comment.
                            continue;
                        if (chars[0] == '[' && chars[chars.Length - 1] == ']') // Section start.
                        {
                            // For "[]" the section name is the empty string.
                            var section = new string(chars, 1, chars.Length - 2);
                            current = new ININode(section);
                            sections.Add(new KeyValuePair<string, ININode>(section, current));
                        }
                        else
                        {
                            // Only the first '=' separates key and value, so values may contain
                            // '='.
                            var parts = line.Split(new[] { '=' }, 2);
                            if (parts.Length != 2)
                                continue;
                            current?.Add(parts[0], parts[1]);
                        }
                    }
                }
            }
            // If no section matches, Find returns a default pair, whose Value is null.
            return sections.Find(x => x.Key == Section).Value;
        }
    }
}
