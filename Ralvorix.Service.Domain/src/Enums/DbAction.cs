/*
 * Database actions start at Update = 1, so Delete is 3.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum DbAction
    {
        Update = 1,
        Insert,
        Delete
    }
}
