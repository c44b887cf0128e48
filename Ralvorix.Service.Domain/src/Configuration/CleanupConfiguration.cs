/*
 * Holds one row of cleanup settings: a key, a server name and a long list of CleanupStatus flags.
 * Every flag carries JsonYesNoNotApplicableConverter, so all of them share one JSON form. The
 * class has no logic of its own, and callers read and set each flag directly. A new flag added to
 * this list needs the same attribute to serialize like the rest.
 */
using System.ComponentModel.DataAnnotations;
using Ralvorix.Service.Domain.Configuration.Converters;
using Ralvorix.Service.Domain.Enums;
using System.Diagnostics.CodeAnalysis;

namespace Ralvorix.Service.Domain.Configuration
{
    [ExcludeFromCodeCoverage]
    public class CleanupConfiguration
    {
        /// <summary>
        /// An empty public constructor keeps a parameterless way to create the object, which
        /// serializers and data mappers that build an object before filling its properties depend
        /// on.
        /// </summary>
        public CleanupConfiguration() { }

        /// <summary>
        /// The DataAnnotations Key attribute marks Id as the identifying key of the record.
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// A plain string with no converter or validation attribute, so it stays null until set.
        /// </summary>
        public string CleanupServer { get; set; }

        /// <summary>
        /// A CleanupStatus that is never set holds the enum's default zero value, so a freshly
        /// built instance starts with every flag at that value until it is filled in.
        /// </summary>
        [JsonYesNoNotApplicableConverter]
        public CleanupStatus AzureActiveDirectory { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus AdUser { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus AdGroup { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus DuplicateAdComputers { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveMachinesNotInAd { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RefreshMachineAdInformation { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus InactivateMachinesNotInAd { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus InactivateUnusedMachines { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveMachinesDisabledInAd { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus InactivateMachinesDisabledInAd { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus DeleteOldHistory { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveOldEventLogs { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus DeleteSccmAssets { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveMachinesNotSeenForLong { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveOldEvents { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveRedundantNtLogMessages { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveOldErrors { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveUserLogonHistory { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveUpTimeHistory { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveConfigLogs { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveLoginLogs { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemovePerformanceCounters { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveWindowsClusterLogs { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveHyperVLogs { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus DeleteAssetRadarLogs { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus UniTableHistory { get; set; }

        /// <summary>
        /// Some flags, such as this one and SqlServer below, name a target rather than an action,
        /// but their type and attribute match the others.
        /// </summary>
        [JsonYesNoNotApplicableConverter]
        public CleanupStatus AssetRadar { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus DeleteExpiredLaps { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus SqlServer { get; set; }

        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveOldAssetChangeLogs { get; set; }
        /// <summary>
        /// The flags from here down have no blank lines between them, but each one still carries
        /// its own converter attribute.
        /// </summary>
        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveOldScanHistory { get;set;}
    
        /// <summary>
        /// Like its neighbours this property uses the converter, so its JSON form is the
        /// yes/no/not-applicable text form.
        /// </summary>
        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveCheckedNotifications { get;set;}
        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveCheckedEvents { get; set;}
        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveOldNotifications { get;set;}
        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveOldRecognitionData { get;set;}
        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveOldLocalInstallationNotifications { get;set;}
        [JsonYesNoNotApplicableConverter]
        public CleanupStatus RemoveOldCloudReferenceData { get; set; }

        /// <summary>
        /// Although it is split over several lines, this is an ordinary auto-property, the same as
        /// its neighbours.
        /// </summary>
        [JsonYesNoNotApplicableConverter]
        public CleanupStatus ExtendedDisplays
        {
            get;
            set;
        }

        /// <summary>
        /// This is the last flag in the list. One added after it needs the same converter attribute
        /// so that it serializes like the others.
        /// </summary>
        [JsonYesNoNotApplicableConverter]
        public CleanupStatus IomtCleanup { get; set; }
    }
}
