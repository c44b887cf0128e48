/*
 * Stores one cell of a script's output for an asset, placed by column definition and row index.
 */
namespace Ralvorix.Service.Domain.Powershell
{
    public class PowershellResult
    {
        public PowershellResult()
        {
        }

        public int PowershellResultId { get; set; }
        public int PowershellColumnDefinitionId { get; set; }
        public int AssetId { get; set; }
        /// <summary>
        /// Results that share an AssetId and RowIndex belong to the same output row.
        /// </summary>
        public int RowIndex { get; set; }
        public string Value { get; set; }


        public Asset Asset { get; set; }
        public PowershellColumnDefinition PowershellColumnDefinition { get; set; }
    }
}
