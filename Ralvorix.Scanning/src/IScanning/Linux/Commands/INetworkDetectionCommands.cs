/*
 * Declares network readers in three groups. List builders return one LinuxNetworkDetection per
 * interface from several command variants. MAC lookups return a single string, keyed by an IP, an
 * interface name or nothing. Two default-gateway mappers complete the set. Variants whose names
 * differ only by the binary's location share one signature.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface INetworkDetectionCommands
    {
        List<LinuxNetworkDetection> GetNetworkInterfacesWithSbinIpA(IDataSource dataSource);
        List<LinuxNetworkDetection> GetNetworkInterfacesWithSbinIfconfigA(IDataSource dataSource);
        List<LinuxNetworkDetection> GetNetworkInterfacesWithUsrSbinIfconfigA(IDataSource dataSource);
        List<LinuxNetworkDetection> GetNetworkInterfacesWithIfconfigA(IDataSource dataSource);
        /// <summary>
        /// Returns a single detection for the given interface name rather than a list.
        /// </summary>
        LinuxNetworkDetection GetNetworkInterfaceWithIfconfigAndInterfaceName(IDataSource dataSource, string interfaceName);
        List<LinuxNetworkDetection> GetNetworkInterfacesWithNetstatIe(IDataSource dataSource);
        List<LinuxNetworkDetection> GetNetworkInterfacesWithNetstatNi(IDataSource dataSource);
        List<LinuxNetworkDetection> GetMacInfoWithLanscanAI(IDataSource dataSource);
        /// <summary>
        /// The MAC lookups return one string each. Some are keyed by an IP, one by an interface
        /// name, and three take only the data source.
        /// </summary>
        string GetMacInfoWithUsrSbinArp(IDataSource dataSource, string ip);
        string GetMacInfoWithNetstatINAI(IDataSource dataSource, string interfaceName);
        string GetMacAddressWithSbinIfconfigAGrepOE(IDataSource dataSource);
        string GetMacAddressWithSbinIfconfigAGrepE(IDataSource dataSource);
        string GetMacAddressWithNetstatIaGrepE(IDataSource dataSource);
        string GetMacAddressWithUsrSbinArpAndIp(IDataSource dataSource, string deviceIpAddress);
        /// <summary>
        /// Both gateway methods receive the caller's existing detection list and return only a
        /// bool. Neither returns a new list.
        /// </summary>
        bool GetAndMapDefaultGatewayWithIpRoute(IDataSource dataSource, List<LinuxNetworkDetection> networkDetections);
        bool GetAndMapDefaultGatewayWithNetstatRn(IDataSource dataSource, List<LinuxNetworkDetection> networkDetections);
    }
}
