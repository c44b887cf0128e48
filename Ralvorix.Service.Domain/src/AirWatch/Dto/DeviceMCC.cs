/*
 * Pairs two string codes, one for the SIM and one current.
 */
namespace Ralvorix.Service.Domain.AirWatch.Dto
{
    public class DeviceMCC
    {
        public string SIMMCC { get; set; }
        public string CurrentMCC { get; set; }
    }
}
