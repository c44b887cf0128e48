/*
 * Collects containers, hosts and images as three lists. The constructor creates all three empty,
 * so callers can append without null checks.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AWS.EC2
{
    public class Ec2ScannedData
    {
        public Ec2ScannedData()
        {
            Containers = new List<Container>();
            Hosts = new List<Host>();
            Amis = new List<Ami>();
        }

        public List<Container> Containers { get; set; }
        public List<Host> Hosts { get; set; }
        public List<Ami> Amis { get; set; }
    }
}
