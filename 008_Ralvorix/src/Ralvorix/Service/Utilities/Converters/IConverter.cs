namespace Ralvorix.Service.Utilities.Converters
{
	/// <summary>
	/// Interface for converters that can convert Tin objects into Tout objects
	/// </summary>
	public interface IConverter<in Tin, out Tout>
	{

		/// <summary>
		/// Convert a Tin object into a Tout object
		/// </summary>
		/// <param name="obj">The Tin object to convert</param>
		Tout Convert(Tin obj);
	}

}
