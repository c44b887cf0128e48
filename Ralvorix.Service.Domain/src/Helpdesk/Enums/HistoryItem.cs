/*
 * Twenty-two ticket history record fields, each with an explicit value from zero to twenty-one
 * without gaps, so adding a member must not shift the existing numbers.
 */
namespace Ralvorix.Service.Domain.Helpdesk.Enums
{
    public enum HistoryItem
    {
        TypeID = 0,
        UserID = 1,
        TicketID = 2,
        Action = 3,
        Status = 4,
        TicketStateID = 5,
        TicketTypeID = 6,
        Priority = 7,
        TeamID = 8,
        AgentID = 9,
        AssetID = 10,
        ScheduleID = 11,
        NoteID = 12,
        FieldID = 13,
        RuleID = 14,
        UserID2 = 15,
        UserID3 = 16,
        AgentID2 = 17,
        Type = 18,
        NewValue = 19,
        Date = 20,
        LuceneAdded = 21
    }
}
