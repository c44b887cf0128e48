/*
 * An empty serialisable base class; ScanningQueueMessage and ScanningQueueRecord derive from it.
 */
namespace Ralvorix.Service.Domain.Lec;

[Serializable]
public class LecObject
{
}
