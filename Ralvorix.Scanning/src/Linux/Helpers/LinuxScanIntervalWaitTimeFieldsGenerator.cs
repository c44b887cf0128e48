using System.Collections.Generic;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.Scanning.Linux.Helpers
{
  public static class LinuxScanIntervalWaitTimeFieldsGenerator
  {
    /// <summary>
    /// One dictionary keyed by wait-time id, built at startup; callers get their own fresh
    /// dictionaries.
    /// </summary>
    private static readonly Dictionary<int, LinuxWaitTimeField> _fields;

    static LinuxScanIntervalWaitTimeFieldsGenerator()
    {
      _fields = BuildFields();
    }

    private static Dictionary<int, LinuxWaitTimeField> BuildFields()
    {
      // Each key equals the id passed as the field's first argument, so lookups by id and by key
      // agree.
      var fields = new Dictionary<int, LinuxWaitTimeField>();
      fields.Add(90, new LinuxWaitTimeField(90, WaitTimeType.LINUX.ToString(), 50,
                                  isRescanQueueListAllAssetsByDefault: false,
                                  showPurgeAssetsAfterMissedScansCheckbox: true,
                                  showDistributeScans: true));
      fields.Add(91, new LinuxWaitTimeField(91, WaitTimeType.LINUX_ACTIVE.ToString(), 1,
                                  isRescanQueueListAllAssetsByDefault: false,
                                  showPurgeAssetsAfterMissedScansCheckbox: true,
                                  showDistributeScans: true));
      fields.Add(92, new LinuxWaitTimeField(92, WaitTimeType.LINUX_INACTIVE.ToString(), 7,
                                  isRescanQueueListAllAssetsByDefault: false,
                                  showPurgeAssetsAfterMissedScansCheckbox: true,
                                  showDistributeScans: true));
      fields.Add(93, new LinuxWaitTimeField(93, WaitTimeType.LINUX_INACTIVE_V2.ToString(), 1,
                                  isRescanQueueListAllAssetsByDefault: false,
                                  showPurgeAssetsAfterMissedScansCheckbox: true,
                                  showDistributeScans: true));
      return fields;
    }

    /// <summary>
    /// Builds a new set of fields with OkToScan set to true and returns it; other holders are
    /// unaffected.
    /// </summary>
    public static Dictionary<int, LinuxWaitTimeField> AllOkToScanTrue()
    {
      var fields = BuildFields();
      foreach (var field in fields)
      {
        field.Value.SetOkToScan(true);
      }

      return fields;
    }

    /// <summary>
    /// Builds a new set of fields with OkToScan set to false and returns it; other holders are
    /// unaffected.
    /// </summary>
    public static Dictionary<int, LinuxWaitTimeField> AllOkToScanFalse()
    {
      var fields = BuildFields();
      foreach (var field in fields)
      {
        field.Value.SetOkToScan(false);
      }

      return fields;
    }
  }
}
