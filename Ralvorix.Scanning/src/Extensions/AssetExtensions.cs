/*
 * Decides per section whether an asset is due for a scan, and records when a section was scanned.
 * OkToScan finds the section's entry in TblWaitTime and compares the asset's
 * SectionLastScannedTimes entry for that entry's Id with the database clock minus WaitDays.
 * UpdateLastScan writes that same in-memory entry, adds the section to SectionsRefreshedThisScan
 * and stores the scan date and duration in FormattedUdtSectionScan, so a later OkToScan on the
 * same asset sees the new time. Both methods log and swallow exceptions, and OkToScan then answers
 * false.
 */
using System;
using System.Data.Common;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.DateSources;
using Ralvorix.Service.Utilities.Data;

namespace Ralvorix.Scanning.Extensions;

/// <summary>
/// scanning extensions
/// </summary>
public static class AssetExtensions
{
    /// <summary>
    /// check if item ok to scan for a section.
    /// </summary>
    /// <param name="section">section to scan</param>
    /// <returns>boolean if it's ok to scan</returns>
    public static bool OkToScan(this IScanningAsset myScanningAsset, string section)
    {
        try
        {
            // If the lookup throws for a missing section, the outer catch logs it and answers
            // false.
            var tblInterval = myScanningAsset.TblWaitTime[section];
            if (tblInterval.Mode is Enums.ScanItemMode.NotAvailable or Enums.ScanItemMode.DoNotScan)
            {
                return false;
            }
            // The mode check comes first, so a forced rescan still skips NotAvailable and
            // DoNotScan sections.
            if (myScanningAsset.ForceFullRescan)
            {
                return true;
            }
            var found = false;
            try
            {
                // A failure reading the dictionary leaves found false, which makes the section due
                // rather than skipped.
                found = myScanningAsset.SectionLastScannedTimes?.ContainsKey(tblInterval.Id) ?? false;
            }
            catch (Exception ex)
            {
                Logger.Error("UserDefinedTypes were corrupt. Section forced again.", ex);
            }
            // Short-circuiting keeps the indexer from running when no entry exists. Example:
            // WaitDays 7 and a database time on the 10th give a cutoff on the 3rd, so a last scan
            // on the 3rd is due and one on the 4th is not.
            return !found || myScanningAsset.SectionLastScannedTimes[tblInterval.Id].LastScan <= DateTimeServiceHelper.GetDatabaseDateTime().AddDays(-tblInterval.WaitDays);
        }
        catch (Exception ex)
        {
            Logger.Info(myScanningAsset, ex, "Error occurred attempting to determine if section is okay to scan: " + section);
            return false;
        }
    }

    /// <summary>
    /// Updates the lat scanned time. Makes sure to update the FormattedUdtSectionScan (used to disable sections), and the LastScannedFields so it is available to other windows sections.
    /// </summary>
    public static void UpdateLastScan(this IScanningAsset myScanningAsset, string section, DateTime startDate, System.Data.IDbConnection sqlcon, IDB db)
    {
        try
        {
            // X_Partition timings are recorded under the Z_Partition entry.
            if (section == "X_Partition")
            {
                section = "Z_Partition";
            }
            var sectionFound = myScanningAsset.TblWaitTime.TryGetValue(section, out var value);
            // A section without a wait-time entry is recorded nowhere, neither in memory nor in
            // the table.
            if (!sectionFound)
            {
                return;
            }
            var sectionId = value.Id;
            var now = DateTimeServiceHelper.GetDatabaseDateTime();
            // Seconds from startDate to the database clock, e.g. a start of 10:00:00 and a now of
            // 10:00:42.5 give 42.5.
            var executionTime = now.Subtract(startDate).TotalSeconds;
            // The in-memory entry is set before the database write, so it stands even if the write
            // below fails.
            myScanningAsset.SectionLastScannedTimes[sectionId] = new BaseClasses.LastScannedField(now, executionTime);
            myScanningAsset.SectionsRefreshedThisScan.Add(section);
            try
            {
                db.OpenConn(sqlcon);
                #region new formattedlast

                // Only updates an existing row for this asset and wait-time Id; when no row
                // matches, nothing is stored.
                using var updateLastScanCommand = db.NewDbCommand(@"UPDATE FormattedUdtSectionScan set ScanDate = @ScanDate, ExecutionTime=@ExecutionTime where AssetId = @AssetId and tblWindowsIntervalsetting_ID=@tblWaitTimeId", sqlcon);
                db.AddParameterWithValue((DbCommand)updateLastScanCommand, "@ScanDate", now);
                db.AddParameterWithValue((DbCommand)updateLastScanCommand, "@AssetId", myScanningAsset.AssetIdNumeric);
                db.AddParameterWithValue((DbCommand)updateLastScanCommand, "@tblWaitTimeId", sectionId);
                db.AddParameterWithValue((DbCommand)updateLastScanCommand, "@ExecutionTime", executionTime);
                updateLastScanCommand.ExecuteNonQuery();
                #endregion
            }
            catch (Exception ex)
            {
                Logger.Error("Error updating LastScan Times for this section.", ex);
            }
        }
        catch (Exception ex)
        {
            Logger.Info(myScanningAsset, ex, "error updating lastscantime");
        }
    }
}
