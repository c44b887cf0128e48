/*
 * Sources of an agent scan, each labelled with a Description.
 */
namespace Ralvorix.Service.Domain.Enums
{
    using System.ComponentModel;

    public enum LsAgentScanSource
    {
        /// <summary>
        /// None's Description reads Unknown, unlike its member name.
        /// </summary>
        [Description("Unknown")]
        None,

        [Description("Direct")]
        Direct,

        [Description("Relay")]
        Relay,

        [Description("Import")]
        Import
    }
}
