/*
 * Declares sound-card readers: an lspci reader with optional sudo, an lshw reader, and a chain of
 * HAL members. The find-by-property call returns card names. GetParentWithHalGetProperty takes one
 * such name. The card and vendor getters take the resulting parent name, not the card name.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface ISoundCardCommands
    {
        List<LinuxSoundCard> GetSoundCardsWithLspciVm(IDataSource dataSource, bool useSudo = false);
        List<LinuxSoundCard> GetSoundCardsWithLshw(IDataSource dataSource);
        bool IsHalAvailable(IDataSource dataSource);
        List<string> GetSoundCardNamesWithHalFindByProperty(IDataSource dataSource);
        string GetParentWithHalGetProperty(IDataSource dataSource, string soundCardName);
        /// <summary>
        /// Expects a parent name from GetParentWithHalGetProperty, not a sound-card name.
        /// </summary>
        string GetCardWithHalGetProperty(IDataSource dataSource, string parentName);
        string GetVendorWithHalGetProperty(IDataSource dataSource, string parentName);
    }
}
