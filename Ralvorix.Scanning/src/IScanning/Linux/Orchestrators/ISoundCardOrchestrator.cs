/*
 * Declares the sound-card entry point and a separate HAL-based reader that needs no section info.
 * Both return LinuxSoundCard lists.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Orchestrators
{
    public interface ISoundCardOrchestrator
    {
        List<LinuxSoundCard> GetSoundCardsInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos);
        List<LinuxSoundCard> GetSoundCardsWithHal(IDataSource dataSource);
    }
}
