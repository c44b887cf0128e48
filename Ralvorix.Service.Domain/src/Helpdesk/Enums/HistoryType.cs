/*
 * Kinds of ticket change recorded in the helpdesk history, numbered one to fifty without gaps.
 * Every value is set explicitly, so a new kind should take the next free number at the end rather
 * than shift existing ones.
 */
namespace Ralvorix.Service.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Contains the type of changes that happen on a ticket and that are recorded on the history.
    /// </summary>
    public enum HistoryType
    {
        StatusChanged = 1,
        TypeChanged = 2,
        PriorityChanged = 3,
        TeamChanged = 4,
        AgentAssigned = 5,
        DeadlineChanged = 6,
        AssetAdded = 7,
        TaskAdded = 8,
        Merged = 9,
        Flagged = 10,
        AddedPublicNote = 11,
        AddedInternalNote = 12,
        TicketCreated = 13,
        AssetRemoved = 14,
        TaskRemoved = 15,
        CustomfieldAdded = 16,
        CustomfieldRemoved = 17,
        CustomfieldAltered = 18,
        DispatcherRuleApplied = 19,
        /// <summary>
        /// DeclaredAsSpam and NotSpam are opposite changes, each recorded as its own kind.
        /// </summary>
        DeclaredAsSpam = 20,
        NotSpam = 21,
        EditedNote = 22,
        EditedTask = 23,
        UserDataAltered = 24,
        TicketuserAltered = 25,
        TicketSLAchanged = 26,
        TicketSLAtimeincreased = 27,
        CustomSLAadded = 28,
        SLARemoved = 29,
        /// <summary>
        /// Combined kinds such as this one and TicketCreatedAndAgentAssigned record two changes as
        /// a single history entry.
        /// </summary>
        NoteAddedAndStateChanged = 30,
        TicketCreatedAndAgentAssigned = 31,
        SubscriberAdded = 32,
        Subscribertypealtered = 33,
        Subscriberremoved = 34,
        Unassigned = 35,
        AgentTransferClient = 36,
        AgentTransferAgent = 37,
        CreatedDuplicate = 38,
        DuplicatedFrom = 39,
        CCClientRemoved = 40,
        CCClientAdded = 41,
        SetPersonal = 42,
        UnsetPersonal = 43,
        TaskRemovedFromTicket = 44,
        UserTransfer = 45,
        TicketEdited = 46,
        TimeWorkedEdited = 47,
        TimeWorkedRemoved = 48,
        AttachmentRemoved = 49,
        /// <summary>
        /// Internal-note counterpart of NoteAddedAndStateChanged at thirty; it holds the highest
        /// value, fifty.
        /// </summary>
        InternalNoteAddedAndStateChanged = 50
    }
}
