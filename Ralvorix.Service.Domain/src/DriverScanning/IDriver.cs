/*
 * Driver record exposing a key and unique string, linked to an IDriverUni both by id and by a
 * reference that can be checked, read or cleared.
 */
namespace Ralvorix.Service.Domain.DriverScanning
{
    public interface IDriver
    {
        string ToUniqueString();
        int GetKey();
        int DriverUniId { get; set; }

        bool HasDriverUniReference();
        void ClearDriverUniReference();

        IDriverUni GetDriverUniReference();
    }
}
