/*
 * Scanning error record; the convenience constructor stores the ScanningErrorType as its integer
 * value and leaves ErrorId at its default of 0.
 */
namespace Ralvorix.Service.Domain
{
    public class Error
    {
        public Error() { }

        public Error(ScanningErrorType errorType, string errormsg, string scanserver)
        {
            ErrorType = (int)errorType;
            Errormsg = errormsg;
            Scanserver = scanserver;
        }

        public int ErrorId { get; set; }
        public int ErrorType { get; set; }
        public string Errormsg { get; set; }
        public string Scanserver { get; set; }
    }
}
