/*
 * Three enums describe a special rule: the condition type names which ticket or email field is
 * tested, the comparator says how it is compared, and the action type says what the rule then
 * does.
 */
namespace Ralvorix.Service.Domain.Helpdesk.Enums
{
    public enum SpecialRuleActionType
    {
        SetTicketType = 1,
        SetState = 2,
        SetPriority = 3,
        AssignToTeam = 4,
        AssignToAgent = 5,
        AddTask = 6,
        FollowUp = 7,
        SetPersonal = 8,
        AssignToAgentAndSubscribePreviousAgent = 9
    }

    public enum SpecialRuleConditionComparator
    {
        Equal = 1,
        NotEqual = 2,
        Like = 3,
        NotLike = 4
    }

    public enum SpecialRuleConditionType
    {
        Subject = 1,
        Description = 2,
        TicketType = 3,
        Priority = 4,
        FromEmail = 5,
        ToEmail = 6
    }
}
