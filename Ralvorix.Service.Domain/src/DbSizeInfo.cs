/*
 * Mutable class holding two decimal megabyte sizes: a current one and a maximum.
 */
namespace Ralvorix.Service.Domain
{
    public class DbSizeInfo
    {
        public DbSizeInfo()
        {
        }
        public decimal CurrentSizeInMb { get; set; }
        public decimal MaxSizeInMb { get; set; }
    }
}
