using Ralvorix.Service.Domain.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using Ralvorix.Service.Domain.Configuration.Converters;

namespace Ralvorix.Service.Domain.Configuration
{
    /// <summary>
    /// Readiness record for the recognition feature on one server, with each check kept as a
    /// prerequisite status.
    /// </summary>
    public class RecognitionPrerequisites : IPrerequisitesCheck
    {
        public RecognitionPrerequisites() { }

        [Key]
        public int Id { get; set; }

        public string ServerName { get; set; }

        [JsonYesNoNotApplicableConverter]
        public PrerequisiteResultStatus IsServiceUp { get; set; }

        [JsonYesNoNotApplicableConverter]
        public PrerequisiteResultStatus HasInternetAccess { get; set; }

        [JsonYesNoNotApplicableConverter]
        public PrerequisiteResultStatus HasValidRalvorixLicense { get; set; }

        /// <summary>
        /// Time the check run began, which callers can use to judge how long it has been running.
        /// </summary>
        public DateTime CheckStarted { get; set; }

        public bool IsFinished()
        {
            if (HasInternetAccess.Equals(PrerequisiteResultStatus.ToDo))
            {
                return false;
            }

            return true;
        }

        public bool IsWebsiteFinished()
        {
            // Always false, so a caller waiting on this never sees the website part as finished.
            return false;
        }
    }
}
