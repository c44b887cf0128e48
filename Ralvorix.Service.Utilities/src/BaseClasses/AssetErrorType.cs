/*
 * Lists the error kinds an asset scan can report: Windows and WMI errors, SSH and Unix errors,
 * PowerShell and cloud errors, then Linux command failures. The numbers run without gaps from 0 to
 * 41. The last seven members are aliases that take the value of an earlier member, so they compare
 * equal to it, and formatting such a value may print either name.
 */
namespace Ralvorix.Service.Utilities.BaseClasses
{
    public enum AssetErrorType
    {
        DefaultError = 0,
        AccessDenied = 1,
        RpcUnavailable = 2,
        IPUnresolvable = 3,
            PingFailed = 4,
            WMIServiceDisabled = 5,
    
       
            /*
             *    Linux / Mac / unix / ssh
             */
            SSHError = 6,
                VmwareError = 7,
        
                LinuxSoftwareError = 8,
                    LinuxTtyRequired = 9,
                    LinuxNoSudoRights = 10,
                    LinuxNotInstalled = 11,
                    LinuxWrongSudoPassword = 12,
                LinuxMacError = 13,
                SSHUndefinedCredentials = 14,
                SSHGlobalCredentials = 15,
                    MacSshUnavailable = 16,
                    LinuxSshUnavailable = 17,
                IncompleteScan = 18,
             
                    VmwareUndefinedCredentials = 19,
                EnableSnmp = 20,
            NoValidCredentials = 21,
            UnixSshUnavailable = 22,
            UnableToConnect = 23,

      
            NoValidPowershellCredentials = 24,
          
            PowershellConnectionFailed = 25,
            PowerShellStreamError = 26,
            ExchangeErrors = 27,
            WindowsClusterLogErrors = 28,
            HyperVLogErrors = 29,

            LinuxCommandNotFound = 30,
            LinuxCommandFailed = 31,
            LinuxSaveFailed = 32,
            LinuxParseFailed = 33,
            LinuxEmptyResult = 34,
            CertificateScanAccessDenied = 35,
            PrinterSpoolDisabledError = 36,
            PerformanceScanWMIError = 37,
            InvalidStatusCode = 38,
            CitrixHostIsSlave = 39,
            ScanLacksSnmpInfo = 40,
            LinuxWaitTimeTypeNotSet = 41,

        // The names the scanning part's Linux exceptions use for the errors above.
        CommandNotFound = LinuxCommandNotFound,
        CommandFailed = LinuxCommandFailed,
        CommandEmptyResult = LinuxEmptyResult,
        LinuxParseDataFailed = LinuxParseFailed,
        LinuxSudoPasswordIncorrect = LinuxWrongSudoPassword,
        TtyEnabled = LinuxTtyRequired,
        PossibleMissingVisibilityToSudoersFile = LinuxNoSudoRights
    }
}
