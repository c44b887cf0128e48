/*
 * Defines the parser contract for network output from ip, ifconfig, lanscan, netstat and arp. Some
 * methods return interface lists, one returns a single interface, and others return only a MAC
 * address string. The two default-gateway methods take the already parsed interface list alongside
 * the route output. They return only a bool, not a new list.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface INetworkDetectionParser
    {
        List<LinuxNetworkDetection> ParseIpNetworkInterfaces(string commandResult);
        List<LinuxNetworkDetection> ParseIfconfigNetworkInterface(string commandResult);
        List<LinuxNetworkDetection> ParseLanscanMacInfo(string commandResult);
        List<LinuxNetworkDetection> ParseNetstatNetworks(string commandResult);
        LinuxNetworkDetection ParseIfconfigWithInterfaceNameNetworks(string commandResult);
        string ParseArpMacInfo(string commandResult);
        string ParseNetstatMacInfo(string commandResult);
        string ParseIfconfigMacAddress(string commandResult, char separator);
        bool ParseAndMapDefaultGatewayFromIpRoute(string commandResult, List<LinuxNetworkDetection> networkDetections);
        bool ParseAndMapDefaultGatewayFromNetstatRn(string commandResult, List<LinuxNetworkDetection> networkDetections);
    }
}
