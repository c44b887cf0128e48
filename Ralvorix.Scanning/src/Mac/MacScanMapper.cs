/*
 * Copies a MacScanResult onto an IScanningAsset and returns the same asset. Name and IP address
 * already set on the asset are kept. Description and uptime are always overwritten, and so are
 * model and serial number when hardware data exists. Errors and MAC addresses are added to the
 * asset's existing collections, and the user name comes from the most recent login.
 */
using Ralvorix.Service.Domain.Mac;
using Ralvorix.Service.Domain.Scanning;
using System;
using System.Linq;
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Scanning.Mac
{
    [CLSCompliant(false)]
    public static class MacScanMapper
    {
        public static IScanningAsset MapMacScanResultToAsset(MacScanResult result, IScanningAsset scanningAsset)
        {
            scanningAsset.MacScanResult = result;
            // Description is always cleared and uptime always replaced, whatever the asset held
            // before.
            scanningAsset.Description = string.Empty;

            scanningAsset.Uptime = result.Uptime;

            // The OS computer name is preferred, with the hardware machine name as fallback; an
            // existing non-blank name is kept.
            if (string.IsNullOrWhiteSpace(scanningAsset.AssetName))
            {
                if (result.MacOSInfo != null && !string.IsNullOrWhiteSpace(result.MacOSInfo.ComputerName))
                {
                    scanningAsset.AssetName = result.MacOSInfo.ComputerName;
                }
                else if (result.MacHwOverview != null && !string.IsNullOrWhiteSpace(result.MacHwOverview.MachineName))
                {
                    scanningAsset.AssetName = result.MacHwOverview.MachineName;
                }
            }

            if (string.IsNullOrWhiteSpace(scanningAsset.IpAddress) && !string.IsNullOrWhiteSpace(result.IpAddress))
            {
                scanningAsset.IpAddress = result.IpAddress;
            }

            if (result.MacHwOverview != null)
            {
                scanningAsset.Model = result.MacHwOverview.MachineModel;
                scanningAsset.SerialNumber = result.MacHwOverview.SerialNumber;
            }

            foreach (var assetError in result.AssetErrors)
            {
                scanningAsset.AssetErrors.Add(assetError);
            }

            // AddFirst on the reversed sequence puts the result's addresses at the front in their
            // original order: for [a, b], b is added first and then a, giving [a, b, ...existing].
            foreach (var mac in result.MacAddresses.Reverse()) // .Reverse() is a workaround because the first one always has the latest scan date
            {
                scanningAsset.MacAddresses.AddFirst(mac);
            }

            SetUserName(result, scanningAsset);

            return scanningAsset;
        }

        private static void SetUserName(MacScanResult result, IScanningAsset scanningAsset)
        {
            // OrderByDescending is stable, so among equal LastLogin values the first user listed
            // is taken.
            var lastUser = result.MacLastUsers?.OrderByDescending(lu => lu.LastLogin).FirstOrDefault();

            if (lastUser == null || string.IsNullOrEmpty(lastUser.Name))
            {
                return;
            }

            if (lastUser.Name.Contains("\\"))
            {
                var splitName = lastUser.Name.Split('\\');

                if (splitName.Length == 2)
                {
                    scanningAsset.UserDomain = splitName[0];
                    scanningAsset.UserName = splitName[1];
                    return;
                }
            }

            scanningAsset.UserName = lastUser.Name;
        }
    }
}
