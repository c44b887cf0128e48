/*
 * Ticket note kinds, numbered one to three; TicketCreation marks creation notes.
 */
namespace Ralvorix.Service.Domain.Helpdesk.Enums
{
    public enum NoteType
    {
        ClientNote = 1,
        InternalNote = 2,
        TicketCreation = 3
    }
}
