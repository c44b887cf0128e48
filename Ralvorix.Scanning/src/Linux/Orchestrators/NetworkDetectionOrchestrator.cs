/*
 * Collects a host's network interfaces by trying command sources in a fixed order, then fills in
 * missing MAC addresses. Each source runs only when every earlier one gave nothing.
 * GetNetworkDetectionsInfo times this chain and appends a NetworkDetection section record.
 * GetMacAddress and GetAndMapDefaultGateway are separate entry points with their own fallback
 * chains. The gateway call updates the detections passed to it instead of returning new ones.
 */
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Orchestrators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.ELinq;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Scanning.Linux.Orchestrators
{
    public class NetworkDetectionOrchestrator : INetworkDetectionOrchestrator
    {
        private readonly INetworkDetectionCommands _networkDetectionCommands;

        public NetworkDetectionOrchestrator(INetworkDetectionCommands networkDetectionCommands)
        {
            _networkDetectionCommands = networkDetectionCommands;
        }

        public List<LinuxNetworkDetection> GetNetworkDetectionsInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Verbose, $"GetNetworkDetectionsInfo");

            var sectionInfo = new LinuxSectionInfo(LinuxSection.NetworkDetection);

            var executionChronometer = new ExecutionChronometer();

            var networkDetectionsInfo = executionChronometer.MeasureExecutionDuration(() => GetNetworkDetections(dataSource));

            sectionInfo.SectionScanned = true;
            sectionInfo.SectionScanTime = executionChronometer.GetElapsedTimeInSeconds();
            sectionInfos?.Add(sectionInfo);

            return networkDetectionsInfo;
        }

        private List<LinuxNetworkDetection> GetNetworkDetections(IDataSource dataSource)
        {
            // The first source that yields any interface decides the whole list; later sources
            // never add to it.
            var networkInterfaces = _networkDetectionCommands.GetNetworkInterfacesWithSbinIpA(dataSource);

            if (networkInterfaces.IsNullOrEmpty())
            {
                networkInterfaces = _networkDetectionCommands.GetNetworkInterfacesWithSbinIfconfigA(dataSource);
            }

            if (networkInterfaces.IsNullOrEmpty())
            {
                networkInterfaces = _networkDetectionCommands.GetNetworkInterfacesWithUsrSbinIfconfigA(dataSource);
            }

            if (networkInterfaces.IsNullOrEmpty())
            {
                networkInterfaces = _networkDetectionCommands.GetNetworkInterfacesWithIfconfigA(dataSource);
            }

            if (networkInterfaces.IsNullOrEmpty())
            {
                networkInterfaces = _networkDetectionCommands.GetNetworkInterfacesWithNetstatIe(dataSource);
            }

            if (networkInterfaces.IsNullOrEmpty())
            {
                // Only netstat -ni results get a follow-up pass that reads mask and broadcast per
                // interface from ifconfig.
                networkInterfaces = _networkDetectionCommands.GetNetworkInterfacesWithNetstatNi(dataSource);
                networkInterfaces = ObtainIoInfoWithIfconfig(dataSource, networkInterfaces);
            }

            // MAC completion runs whichever source supplied the list.
            networkInterfaces = CompleteMacInfoForNetworkInterfaces(dataSource, networkInterfaces);
            return networkInterfaces;
        }

        /// <summary>
        /// Mask and Broadcast are overwritten in place wherever the per-name ifconfig lookup
        /// returns an entry. Interfaces without an entry keep their values.
        /// </summary>
        private List<LinuxNetworkDetection> ObtainIoInfoWithIfconfig(IDataSource dataSource, List<LinuxNetworkDetection> networkInterfaces)
        {
            foreach (var networkInterface in networkInterfaces)
            {
                var networkInterfaceInfo = _networkDetectionCommands.GetNetworkInterfaceWithIfconfigAndInterfaceName(dataSource, networkInterface.Name);

                if (networkInterfaceInfo != null)
                {
                    networkInterface.Mask = networkInterfaceInfo.Mask;
                    networkInterface.Broadcast = networkInterfaceInfo.Broadcast;
                }
            }

            return networkInterfaces;
        }

        public List<LinuxNetworkDetection> CompleteMacInfoForNetworkInterfaces(IDataSource dataSource, List<LinuxNetworkDetection> networkInterfaces)
        {
            // The new list holds the same interface objects, so the MAC values set below also show
            // through the caller's list.
            var interfacesWithMac = new List<LinuxNetworkDetection>(networkInterfaces);

            foreach (var networkInterface in interfacesWithMac)
            {
                if (string.IsNullOrWhiteSpace(networkInterface.Mac)
                    && !string.IsNullOrWhiteSpace(networkInterface.Ip4)
                    && !networkInterface.Ip4.StartsWith("127.0."))
                {
                    networkInterface.Mac = _networkDetectionCommands.GetMacInfoWithUsrSbinArp(dataSource, networkInterface.Ip4);
                }

                if (string.IsNullOrWhiteSpace(networkInterface.Mac))
                {
                    networkInterface.Mac = _networkDetectionCommands.GetMacInfoWithNetstatINAI(dataSource, networkInterface.Name);
                }

                // lanscan lists every interface and runs again for each interface still lacking a
                // MAC. Matching is by exact name, and two entries with the same name make
                // SingleOrDefault throw.
                if (string.IsNullOrWhiteSpace(networkInterface.Mac))
                {
                    var lanscanInterfaces = _networkDetectionCommands.GetMacInfoWithLanscanAI(dataSource);
                    var lanscanInterface = lanscanInterfaces?.SingleOrDefault(k => k.Name == networkInterface.Name);
                    if (lanscanInterface != null)
                    {
                        networkInterface.Mac = lanscanInterface.Mac;
                    }
                }
            }

            return interfacesWithMac;
        }

        /// <summary>
        /// Tries, in order: the ip a entry whose IPv4 equals device.IpAddress, three grep-based
        /// ifconfig and netstat commands, then arp for that address. It stops at the first
        /// non-blank value and may return null or blank if all of them fail.
        /// </summary>
        public string GetMacAddress(IDataSource dataSource, ILinux device)
        {
            var networkInterfaces = _networkDetectionCommands.GetNetworkInterfacesWithSbinIpA(dataSource);

            string macAddress = networkInterfaces?.SingleOrDefault(element => element.Ip4 == device.IpAddress)?.Mac;

            if (string.IsNullOrWhiteSpace(macAddress))
            {
                macAddress = _networkDetectionCommands.GetMacAddressWithSbinIfconfigAGrepOE(dataSource);
            }

            if (string.IsNullOrWhiteSpace(macAddress))
            {
                macAddress = _networkDetectionCommands.GetMacAddressWithSbinIfconfigAGrepE(dataSource);
            }

            if (string.IsNullOrWhiteSpace(macAddress))
            {
                macAddress = _networkDetectionCommands.GetMacAddressWithNetstatIaGrepE(dataSource);
            }

            if (string.IsNullOrWhiteSpace(macAddress))
            {
                macAddress = _networkDetectionCommands.GetMacAddressWithUsrSbinArpAndIp(dataSource, device.IpAddress);
            }

            return macAddress;
        }

        /// <summary>
        /// Returns false at once when there are no detections. Otherwise it tries ip route and,
        /// only if that fails, netstat -rn. The commands write the gateway into the given
        /// detections.
        /// </summary>
        public bool GetAndMapDefaultGateway(IDataSource dataSource, List<LinuxNetworkDetection> networkDetections)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Verbose, $"GetAndMapDefaultGateway");

            if (networkDetections.IsNullOrEmpty())
            {
                return false;
            }

            var resultOk = _networkDetectionCommands.GetAndMapDefaultGatewayWithIpRoute(dataSource, networkDetections);

            if (!resultOk)
            {
                resultOk = _networkDetectionCommands.GetAndMapDefaultGatewayWithNetstatRn(dataSource, networkDetections);
            }

            return resultOk;
        }
    }
}
