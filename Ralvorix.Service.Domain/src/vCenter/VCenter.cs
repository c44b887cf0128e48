namespace Ralvorix.Service.Domain.vCenter
{
    // A vCenter server, a host cluster of a DataCenter and a snapshot of a VirtualMachine. No code
    // reads or writes their members, so each holds none.
    public class VCenter { }
    public class EsxiCluster { }
    public class Snapshot { }
}
