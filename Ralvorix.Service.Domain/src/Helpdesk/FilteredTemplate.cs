/*
 * Bundles template text with two boolean flags as plain public fields.
 */
namespace Ralvorix.Service.Domain.Helpdesk;

public class FilteredTemplate
{
	public string Text;

	public bool AddNoteHistory;

	public bool ForcedEnglish;
}
