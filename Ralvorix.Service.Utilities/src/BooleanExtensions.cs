/*
 * Turns a bool into one of two StringTable entries, false choosing the first.
 */
namespace Ralvorix.Service.Utilities.Xml
{
	public static class BooleanExtensions
	{
		public static string ToXmlString(this bool ob)
		{
			if (!ob)
			{
				return StringTable.Get(-1130553613);
			}
			return StringTable.Get(-1130556726);
		}
	}
}
