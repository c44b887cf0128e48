namespace Ralvorix.Service.Domain.Lec;

/// <summary>
/// A stored cloud prerequisites check, the parent of its CloudPrerequisitesReason rows. No code
/// reads or writes its members, so it holds none.
/// </summary>
public class CloudPrerequisitesCheck
{
}
