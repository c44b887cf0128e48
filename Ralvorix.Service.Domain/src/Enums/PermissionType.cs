/*
 * Website and helpdesk permissions, each with display text in a Description attribute. Source
 * order does not follow the numbers: website members run 0 to 17 and then take 43, 44, 47 and 53
 * to 56, while helpdesk members fill 18 to 49 around them. Every value is unique, and 25 and 50 to
 * 52 are unused. A member without an explicit value takes the previous one plus one, so inserting
 * a member shifts every value after it up to the next explicit number.
 */
using System.ComponentModel;

namespace Ralvorix.Service.Domain.Enums
{
#pragma warning disable CS1591
    public enum PermissionType
    {
        // WEBSITE
        [Description("Website Access")]
        WebsiteAccess,
        [Description("Access Asset Management")]
        AccessAssetManagement,
        [Description("Access Scanning Targets")]
        AccessScanningTargets,
        [Description("Access Scanning Credentials")]
        AccessScanningCredentials,
        [Description("Access Data Selection")]
        AccessDataSelection,
        [Description("Access Configuration")]
        EditConfiguration,
        [Description("View Database Tables")]
        ViewDBTables,
        [Description("Edit Asset Data")]
        EditData,
        [Description("View And Use Basic Actions")]
        BasicActions,
        [Description("View And Use Advanced Actions")]
        AdvancedActions,
        [Description("Wake On Lan")]
        WakeOnLan,
        [Description("Rescan Computers")]
        Rescan,
        [Description("Add Asset Comments")]
        AddComments,
        [Description("Add Asset Docs")]
        AddDocs,
        [Description("Edit License Compliance")]
        EditLicenseCompliance,
        [Description("Edit Reports")]
        EditReports,
        /// <summary>
        /// Description text and member name differ here (GlobalTabs shows as Share Dashboard Tabs),
        /// as they do for EditConfiguration, EditClientNotes, AlterClient and SetSpam, so a
        /// permission seen in the interface may sit under a different member name.
        /// </summary>
        [Description("Share Dashboard Tabs")]
        GlobalTabs,
        [Description("Access Deployment")]
        Deployment,
        /// <summary>
        /// This member jumps to 43, so ViewLicenseKeys right after it becomes 44.
        /// </summary>
        [Description("View Reports Containing Helpdesk Tables")]
        ViewHelpdeskReports = 43,
        [Description("View License Keys")]
        ViewLicenseKeys,
        /// <summary>
        /// Values pinned here and below interleave with helpdesk numbers: 45, 46, 48 and 49 belong
        /// to helpdesk members.
        /// </summary>
        [Description("Access Uptime Information")]
        AccessUptimeInformation = 47,
        [Description("View License Compliance")]
        ViewLicenseCompliance = 53,
        [Description("Edit License Key Settings")]
        EditLicenseKeySettings = 54,
        [Description("Echo Configuration")]
        EchoConfiguration = 55,
        [Description("Access BitLocker Recovery Keys")]
        AccessBitLockerInformation = 56,

        // HELPDESK
        [Description("Allow full access to all tickets regardless of team or type")]
        AccessAllTickets = 18,
        /// <summary>
        /// The helpdesk block restarts at 18 with AccessAllTickets, so AssignToSelf is 19 and
        /// numbering runs on to CreatePublicNotes at 24.
        /// </summary>
        [Description("Assign To Self When Creating Ticket")]
        AssignToSelf,
        [Description("Assign Tickets To Other Agents / Unassign Other Agents")]
        AssignOtherAgents,
        [Description("Edit User Notes")]
        EditClientNotes,
        [Description("Edit Other Agent's Notes")]
        EditOtherAgentsNotes,
        [Description("Create Internal Notes")]
        CreateInternalNotes,
        [Description("Create Public Notes")]
        CreatePublicNotes,
        /// <summary>
        /// The explicit 26 skips 25, and AccessCalendar through SetPersonal then run from 27 to 42.
        /// </summary>
        [Description("Alter Knowledgebase Articles")]
        AlterKnowledgebaseArticles = 26,
        [Description("Access Calendar")]
        AccessCalendar,
        [Description("Alter Calendar Events")]
        AlterEvents,
        [Description("Perform Ticket Actions")]
        PerformTicketActions,
        [Description("Alter State")]
        AlterStates,
        [Description("Alter Other Agent's Ticket State")]
        AlterOtherAgentsStates,
        [Description("Alter Priority")]
        AlterPriority,
        [Description("Alter Type")]
        AlterType,
        [Description("Alter Teams")]
        AlterTeams,
        [Description("Alter SLA")]
        AlterSla,
        [Description("Merge Tickets")]
        MergeTickets,
        [Description("Alter User")]
        AlterClient,
        [Description("Alter Follow Up")]
        AlterFollowUp,
        [Description("Alter Subscribers")]
        AlterSubscribers,
        [Description("Duplicate Ticket")]
        DuplicateTicket,
        [Description("Ignore Tickets")]
        SetSpam,
        [Description("Set Personal")]
        SetPersonal,
        /// <summary>
        /// DeleteTickets and EditTicketDescription take 45 and 46, after the website's 43 and 44.
        /// </summary>
        [Description("Delete Tickets")]
        DeleteTickets = 45,
        [Description("Edit ticket description/subject")]
        EditTicketDescription = 46,
        [Description("Delete attachments")]
        DeleteAttachments = 48,
        [Description("Edit templates")]
        EditTemplates = 49
    }
}
#pragma warning restore CS1591
