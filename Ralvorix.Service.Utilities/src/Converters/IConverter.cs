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

	/// <summary>
	/// A converter whose input and output are of the same type
	/// </summary>
	public interface IConverter<T> : IConverter<T, T>
	{
	}
}
