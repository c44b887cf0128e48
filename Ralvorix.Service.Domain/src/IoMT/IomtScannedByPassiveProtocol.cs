namespace Ralvorix.Service.Domain.IoMT;

/// <summary>
/// Records that a device was seen through a passive protocol. No code reads or writes its members,
/// so it holds none.
/// </summary>
public class IomtScannedByPassiveProtocol
{
}
