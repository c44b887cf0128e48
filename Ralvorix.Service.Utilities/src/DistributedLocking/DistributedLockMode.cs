/*
 * The two modes a distributed lock can be created in: Exclusive or Shared.
 */
namespace Ralvorix.Service.Utilities.DistributedLocking;

public enum DistributedLockMode
{
    Exclusive,
    Shared
}
