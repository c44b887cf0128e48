/*
 * Mutable class pairing a decimal size in megabytes with an integer row count.
 */
namespace Ralvorix.Service.Domain.Lec
{
    public class TableSize
    {
        public decimal SizeInMb { get; set; }
        public int RowCount { get; set; }
    }
}
