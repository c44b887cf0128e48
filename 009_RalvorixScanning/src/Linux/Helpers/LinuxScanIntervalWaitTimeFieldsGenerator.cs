using System.Collections.Generic;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.Scanning.Linux.Helpers
{
  public static class LinuxScanIntervalWaitTimeFieldsGenerator
  {
    /// <summary>
    /// One shared dictionary keyed by wait-time id; every caller gets this same instance, not a
    /// copy.
    /// </summary>
    private static readonly Dictionary<int, LinuxWaitTimeField> _fields;

    static LinuxScanIntervalWaitTimeFieldsGenerator()
    {
      // Each key equals the id passed as the field's first argument, so lookups by id and by key
      // agree.
      _fields = new Dictionary<int, LinuxWaitTimeField>();
      _fields.Add(90, new LinuxWaitTimeField(90, WaitTimeType.LINUX.ToString(), 50,
                                  isRescanQueueListAllAssetsByDefault: false,
                                  showPurgeAssetsAfterMissedScansCheckbox: true,
                                  showDistributeScans: true));
      _fields.Add(91, new LinuxWaitTimeField(91, WaitTimeType.LINUX_ACTIVE.ToString(), 1,
                                  isRescanQueueListAllAssetsByDefault: false,
                                  showPurgeAssetsAfterMissedScansCheckbox: true,
                                  showDistributeScans: true));
      _fields.Add(92, new LinuxWaitTimeField(92, WaitTimeType.LINUX_INACTIVE.ToString(), 7,
                                  isRescanQueueListAllAssetsByDefault: false,
                                  showPurgeAssetsAfterMissedScansCheckbox: true,
                                  showDistributeScans: true));
      _fields.Add(93, new LinuxWaitTimeField(93, WaitTimeType.LINUX_INACTIVE_V2.ToString(), 1,
                                  isRescanQueueListAllAssetsByDefault: false,
                                  showPurgeAssetsAfterMissedScansCheckbox: true,
                                  showDistributeScans: true));
    }

    /// <summary>
    /// Sets OkToScan on the shared fields and returns them, so the flag also changes for anyone
    /// already holding the dictionary.
    /// </summary>
    public static Dictionary<int, LinuxWaitTimeField> AllOkToScanTrue()
    {
      foreach (var field in _fields)
      {
        field.Value.SetOkToScan(true);
      }

      return _fields;
    }

    /// <summary>
    /// Same shared instance as AllOkToScanTrue; whichever runs last decides OkToScan for every
    /// holder.
    /// </summary>
    public static Dictionary<int, LinuxWaitTimeField> AllOkToScanFalse()
    {
      foreach (var field in _fields)
      {
        field.Value.SetOkToScan(false);
      }

      return _fields;
    }
  }
}
