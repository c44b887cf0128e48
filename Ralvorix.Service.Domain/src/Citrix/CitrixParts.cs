namespace Ralvorix.Service.Domain.Citrix
{
    // Parts listed on a CitrixHost or CitrixGuest. No code reads or writes their members, so each
    // holds none.
    public class CitrixStorage { }
    public class CitrixPhysicalInterface { }
    public class CitrixPci { }
    public class CitrixHostPatch { }
    public class CitrixHostPhysicalCpu { }
    public class CitrixVirtualInterface { }
    public class CitrixVirtualBlockDevice { }
}
