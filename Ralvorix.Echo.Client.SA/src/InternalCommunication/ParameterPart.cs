/*
 * Holds a name and a data string; the data can be set only through the constructor.
 */
namespace Ralvorix.Echo.Client.SA.InternalCommunication
{
	public class ParameterPart
	{
		public ParameterPart(string name, string data)
		{
			Name = name;
			Data = data;
		}
		public string Data { get; private set; }
		public string Name { get; set; }        
	}
}
