/*
 * Declares the network entry point and its helpers. CompleteMacInfoForNetworkInterfaces takes an
 * interface list and returns a list. GetMacAddress returns one MAC string for an ILinux device.
 * GetAndMapDefaultGateway takes the detection list and returns only a bool.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Orchestrators
{
    public interface INetworkDetectionOrchestrator
    {
        List<LinuxNetworkDetection> GetNetworkDetectionsInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos);
        List<LinuxNetworkDetection> CompleteMacInfoForNetworkInterfaces(IDataSource dataSource, List<LinuxNetworkDetection> networkInterfaces);
        string GetMacAddress(IDataSource dataSource, ILinux device);
        bool GetAndMapDefaultGateway(IDataSource dataSource, List<LinuxNetworkDetection> networkDetections);
    }
}
