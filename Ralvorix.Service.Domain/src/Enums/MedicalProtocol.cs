/*
 * Protocol codes pinned to 300, 301 and 302; zero names none.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum MedicalProtocol
    {
        Poct = 300,
        Dicom = 301,
        Hl7 = 302
    }
}
