/*
 * Writes ini text to a file in the base directory, reads it through IniFileManagerCore.GetConfig
 * and saves it back with SaveIniSettings, each time with a new manager. This checks defaults for
 * missing keys, round trips of saved values, values that contain '=', and clearing ForceScan. It
 * also checks that a file without its [default] section stays untouched when no backup exists, and
 * that a save leaves a backup that GetConfig restores from, reporting it in the second tuple
 * element. Each test instance uses its own file name.
 */
using System;
using System.IO;
using Ralvorix.Echo.Client.BL;
using Ralvorix.Echo.Server.Domain.Enum;
using Xunit;

namespace Ralvorix.Tests.Agent
{
    public class IniFileManagerCoreTests
    {
        private readonly string _name = "test-" + Guid.NewGuid() + ".config";

        private string PathOf(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);

        [Fact]
        public void SavedSettingsReadBackWithDefaultsForTheRest()
        {
            // Only Server and Port are given; Url is built from the two values, and Enabled,
            // SudoPass and Status fall back to defaults.
            File.WriteAllText(PathOf(_name), "[default]\nServer=srv\nPort=1234\n");
            var (settings, _) = new IniFileManagerCore(_name).GetConfig();

            Assert.Equal("https://srv:1234", settings.Url);
            Assert.True(settings.Enabled);
            Assert.Equal("public", settings.SudoPass);
            Assert.Equal(LsAgentStatus.Undefined, settings.Status);

            settings.AssetId = Guid.NewGuid();
            settings.LastScan = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            settings.Status = LsAgentStatus.Running;
            settings.ForceScan = true;
            new IniFileManagerCore(_name).SaveIniSettings(settings);
            var (again, _) = new IniFileManagerCore(_name).GetConfig();

            Assert.Equal(settings.AssetId, again.AssetId);
            Assert.Equal(settings.LastScan, again.LastScan);
            Assert.Equal(LsAgentStatus.Running, again.Status);
            Assert.True(again.ForceScan);
            Assert.Equal(1234, again.Port);
        }

        [Fact]
        public void TheSudoAccountSurvivesASave()
        {
            // The password itself contains '=', so reading it must keep everything after the key's
            // first '='.
            File.WriteAllText(PathOf(_name), "[default]\nServer=srv\nSudo=admin\nSudoPass=pa=ss\n");
            var manager = new IniFileManagerCore(_name);
            var (settings, _) = manager.GetConfig();
            manager.SaveIniSettings(settings);
            var (again, _) = new IniFileManagerCore(_name).GetConfig();

            Assert.Equal(("admin", "pa=ss"), (again.Sudo, again.SudoPass));
        }

        [Fact]
        public void AForcedScanSavedOnceCanBeTurnedOff()
        {
            File.WriteAllText(PathOf(_name), "[default]\nServer=srv\n");
            var manager = new IniFileManagerCore(_name);
            var (settings, _) = manager.GetConfig();
            settings.ForceScan = true;
            manager.SaveIniSettings(settings);
            settings.ForceScan = false;
            // The second save must clear the flag in the file, not just leave the earlier true
            // value in place.
            manager.SaveIniSettings(settings);

            Assert.False(new IniFileManagerCore(_name).GetConfig().settings.ForceScan);
        }

        [Fact]
        public void WithoutABackupABrokenFileIsLeftAsItIs()
        {
            // No section header and no earlier save, so there is no backup: restored is false and
            // the file content must not change.
            File.WriteAllText(PathOf(_name), "Server=srv\n");

            var (_, restored) = new IniFileManagerCore(_name).GetConfig();

            Assert.False(restored);
            Assert.Equal("Server=srv\n", File.ReadAllText(PathOf(_name)));
        }

        [Fact]
        public void AFileWithoutItsSectionIsRestoredFromTheBackup()
        {
            File.WriteAllText(PathOf(_name), "[default]\nServer=srv\nPort=1234\n");
            var manager = new IniFileManagerCore(_name);
            var (settings, _) = manager.GetConfig();
            settings.AssetId = Guid.NewGuid();
            // This save is what produces the backup that the garbage file is later restored from,
            // with the new AssetId intact.
            manager.SaveIniSettings(settings);
            File.WriteAllText(PathOf(_name), "garbage\n");

            var (restored, fromBackup) = new IniFileManagerCore(_name).GetConfig();

            Assert.True(fromBackup);
            Assert.Equal("srv", restored.Server);
            Assert.Equal(settings.AssetId, restored.AssetId);
            Assert.True(restored.Enabled);
        }
    }
}
