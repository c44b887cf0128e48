/*
 * Builds the in-memory IConfigSettings the scanner uses, either from newly delivered config files
 * or from the copy saved on disk. UpdateConfigSettings parses the delivered files through
 * ConfigManager, rejects a config that has no AgentSettings item, saves it, and only then fills
 * the settings. LoadConfigFromFile reads the saved copy into a new ConfigSettings. Both paths go
 * through ProcessConfig, which empties the settings' lists and rebuilds them item by item with
 * ProcessConfigItem, then adds the wait-time intervals. Errors are logged rather than thrown, so
 * callers see failure only through the returned flag.
 */
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Echo.Server.Domain.Model;
using Ralvorix.Echo.Server.Domain.Model.Exceptions;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TriggerType = Ralvorix.Echo.Server.Domain.Enum.TriggerType;

namespace Ralvorix.Echo.Client.BL.Scanning.Windows
{
    public class ConfigSettingsProvider : IConfigSettingsProvider
    {
        private readonly ConfigManager _configManager;
        /// <summary>
        /// Captured once at construction and used as the start of the fallback trigger, so every
        /// load from this instance gives that trigger the same start time.
        /// </summary>
        private readonly DateTime _startTime;

        public ConfigSettingsProvider()
        {
            _configManager = new ConfigManager();
            _startTime = DateTime.Now;
        }

        /// <summary>
        /// Returns false when parsing, validation or saving throws, and the invalid-config
        /// exception lands in the same catch. The file is saved before ProcessConfig runs, so a
        /// config that fails to save never reaches the settings. Failures inside ProcessConfig are
        /// logged there and do not turn the result false.
        /// </summary>
        public bool UpdateConfigSettings(IConfigSettings configSettings, EchoConfigFiles configFiles)
        {
            var isSuccess = true;
            try
            {
                var config = _configManager.FromXml(configFiles);

                if (!IsConfigValid(config.LsAgentConfigItems))
                {
                    throw new InvalidConfigurationException("Invalid Config File");
                }

                _configManager.SaveConfigToFile(config);
                ProcessConfig(configSettings, config);
            }
            catch (Exception ex)
            {
                Logger.Warn("Configuration could not be updated: " + ex.Message);
                isSuccess = false;
            }

            return isSuccess;
        }

        /// <summary>
        /// Clearing first makes a new config replace the old lists instead of appending to them.
        /// Scalar values such as AgentKey or RetrySendTime are not cleared and keep their earlier
        /// value when the new config omits them. An exception from any item stops the loop: earlier
        /// items stay, and later items and all wait times are dropped.
        /// </summary>
        private void ProcessConfig(IConfigSettings configSettings, EchoConfigV2 config)
        {
            try
            {
                PrepareConfigSettingsForNewConfig(configSettings);

                foreach(LsAgentConfigItem lsAgentConfigItem in config.LsAgentConfigItems)
                {
                    ProcessConfigItem(configSettings, lsAgentConfigItem);
                }

                if (config.WaitTimes == null)
                {
                    return;
                }

                foreach (var waitTime in config.WaitTimes)
                {
                    // Wait times whose Mode does not parse as a ScanItemMode are skipped without a
                    // log entry.
                    if (Enum.TryParse(waitTime.Mode, out ScanItemMode result))
                    {
                        configSettings.ScannedItemIntervals.Add(new ScannedItemInterval
                        {
                            Id = waitTime.Id,
                            Mode = result
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Configuration could not be processed: " + ex.Message);
            }
        }

        /// <summary>
        /// An empty list gives false, as does a list holding only other item types.
        /// </summary>
        private static bool IsConfigValid(List<LsAgentConfigItem> lsAgentConfigItems)
        {
            bool result = lsAgentConfigItems.Exists(x => x.Type == ConfigItemType.AgentSettings);

            return result;
        }

        public (IConfigSettings configSettings, bool isSuccessVal) LoadConfigFromFile()
        {
            Logger.Info("Loading LS Agent Configuration File.");
            var configSettings = new ConfigSettings();
            var isSuccessVal = true;

            var config = _configManager.LoadConfigFromFile();

            // A missing or unreadable saved file leaves the settings empty but still returns them,
            // with the flag false.
            if (config == null)
            {
                isSuccessVal = false;
            }
            else
            {
                ProcessConfig(configSettings, config);
            }

            // Also reached when the config held no usable triggers or processing stopped before
            // any were added, so the returned settings always carry at least one trigger.
            if (configSettings.TriggersList.Count == 0)
            {
                configSettings.TriggersList.Add(new Trigger
                {
                    ScheduleName = "OncePerDay",
                    ExecutionMode = ExecutionMode.Interval,
                    Interval = Convert.ToInt64("864000000000"),
                    WeekDays = 0,
                    MonthDays = 0,
                    StartDateTime = _startTime
                });
            }

            return (configSettings, isSuccessVal);
        }

        private static void PrepareConfigSettingsForNewConfig(IConfigSettings configSettings)
        {
            configSettings.FileList.Clear();
            configSettings.LinuxFileScanningPaths.Clear();
            configSettings.SerialsList.Clear();
            configSettings.RegistryList.Clear();
            configSettings.TriggersList.Clear();
            configSettings.UrlList.Clear();
            configSettings.ScannedItemIntervals.Clear();
        }

        /// <summary>
        /// Null items and items with no settings are ignored, but a null Settings list would throw.
        /// Parse failures and missing keys are not caught here; they propagate to ProcessConfig.
        /// </summary>
        public void ProcessConfigItem(IConfigSettings configSettings, LsAgentConfigItem configItem)
        {
            if (configItem == null || !(configItem.Settings.Count > 0))
            {
                return;
            }

            switch (configItem.Type)
            {
                case ConfigItemType.AgentSettings:
                    {
                        // Each agent setting is optional: Find returns null for an absent key, and
                        // the guarded assignment then leaves the current value alone. A value that
                        // is present but malformed makes Guid.Parse or int.Parse throw.
                        var agentKeySetting = configItem.Settings.Find(x => x.Key == "AgentKey")?.Value;
                        if (!string.IsNullOrEmpty(agentKeySetting)) configSettings.AgentKey = Guid.Parse(agentKeySetting);

                        var retrySendAttempts = configItem.Settings.Find(x => x.Key == "RetrySendAttempts")?.Value;
                        if (!string.IsNullOrEmpty(retrySendAttempts)) configSettings.RetrySendAttempts = int.Parse(retrySendAttempts);

                        var retrySendTime = configItem.Settings.Find(x => x.Key == "RetrySendTime")?.Value;
                        if (!string.IsNullOrEmpty(retrySendTime)) configSettings.RetrySendTime = int.Parse(retrySendTime);

                        // Unlike the other fields, this one is assigned even when the key is
                        // absent, which sets it to null.
                        configSettings.LsAgentVersion = configItem.Settings.Find(x => x.Key == "LsAgentVersion")?.Value;

                        var lastChanged = configItem.Settings.Find(x => x.Key == "LastChanged")?.Value;

                        if (!string.IsNullOrEmpty(lastChanged)) configSettings.LastChanged = DateTime.Parse(lastChanged, CultureInfo.InvariantCulture);

                        break;
                    }
                // Single-value items take the first setting's value, whatever its key.
                case ConfigItemType.ScanUrl:
                    configSettings.UrlList.Add(configItem.Settings[0].Value);
                    break;
                case ConfigItemType.ScanFile:
                    configSettings.FileList.Add(new ScanFile { FileName = configItem.Settings[0].Value });
                    break;
                case ConfigItemType.ScanLinuxFile:
                    configSettings.LinuxFileScanningPaths.Add(new LinuxFileScanning { FilePath = configItem.Settings[0].Value });
                    break;
                case ConfigItemType.ScanRegistry:
                    // First throws when any of these keys is missing, so a registry item must
                    // carry RootKey, Path and Value.
                    configSettings.RegistryList.Add(new ScanRegistry
                    {
                        Rootkey = configItem.Settings.First(x => x.Key == "RootKey").Value,
                        KeyName = configItem.Settings.First(x => x.Key == "Path").Value,
                        ValueName = configItem.Settings.First(x => x.Key == "Value").Value
                    });
                    break;
                // Every key read here is required. Variations is true only for the exact string
                // "1", so "true" or " 1" give false.
                case ConfigItemType.ScanBySerial:
                    configSettings.SerialsList.Add(new ScanSerials
                    {
                        Product = configItem.Settings.First(x => x.Key == "Product").Value,
                        Regkey = configItem.Settings.First(x => x.Key == "Path").Value,
                        SerialID = configItem.Settings.First(x => x.Key == "Serial").Value,
                        Value = configItem.Settings.First(x => x.Key == "Value").Value,
                        Variations = configItem.Settings.First(x => x.Key == "Variations").Value == "1"
                    });
                    break;
                case ConfigItemType.Triggers:
                    {
                        // If Type fails to parse, triggerType keeps the enum's default value, and
                        // the item is kept only if that default is OnProbe or Scheduled. Any other
                        // trigger type is dropped without a log entry.
                        Enum.TryParse(configItem.Settings.First(x => x.Key == "Type").Value, out TriggerType triggerType);

                        switch (triggerType)
                        {
                            case TriggerType.OnProbe:
                            case TriggerType.Scheduled:
                                // An unparsable ExecutionMode likewise falls back to the default
                                // enum value. The start date and the three numbers must parse, or
                                // the item throws.
                                Enum.TryParse(configItem.Settings.First(x => x.Key == "ExecutionMode").Value, out ExecutionMode executionMode);
                                var triggerObj = new Trigger
                                {
                                    Type = triggerType,
                                    ScheduleName = configItem.Settings.First(x => x.Key == "ScheduleName").Value,
                                    StartDateTime = DateTime.Parse(configItem.Settings.First(x => x.Key == "StartDateTime").Value, CultureInfo.InvariantCulture),
                                    Interval = long.Parse(configItem.Settings.First(x => x.Key == "Interval").Value),
                                    WeekDays = int.Parse(configItem.Settings.First(x => x.Key == "WeekDays").Value),
                                    MonthDays = int.Parse(configItem.Settings.First(x => x.Key == "MonthDays").Value),
                                    ExecutionMode = executionMode
                                };

                                configSettings.TriggersList.Add(triggerObj);
                                break;
                        }
                    }
                    break;
            }
        }
    }
}
