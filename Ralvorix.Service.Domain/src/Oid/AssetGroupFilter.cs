/*
 * A single filtering rule that belongs to an asset group through AssetGroupId, with Clone giving
 * an independent copy.
 */
namespace Ralvorix.Service.Domain.Oid
{
	/// <summary>
	/// Set of filtering rules for assetgroup
	/// </summary>
	public class AssetGroupFilter
	{
		/// <summary>
		/// Starts as an empty string, while Comparevalue starts as null.
		/// </summary>
		public string VersionCompareValue { get; set; } = string.Empty;

		//Conversion factory
		public AssetGroupFilter()
		{
		}

		//Properties
		public int FilterId { get; set; }
		public int AssetGroupId { get; set; }
		public int Compare { get; set; }
		public int Operator { get; set; }
		public string Comparevalue { get; set; }


		/// <summary>
		/// Copies every field; each one is a value type or an immutable string, so the copy shares
		/// nothing mutable with the source.
		/// </summary>
		public AssetGroupFilter Clone()
		{
			return new AssetGroupFilter
				{
					FilterId = FilterId,
					AssetGroupId = AssetGroupId,
					Compare = Compare,
					Operator = Operator,
					Comparevalue = Comparevalue,
					VersionCompareValue = VersionCompareValue
				};
		}

	}
}
