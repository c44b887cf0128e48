/*
 * Pairs a name with its data; the name can be changed later, but the data is fixed once the
 * constructor sets it.
 */
namespace Ralvorix.Service.Utilities
{
    public class ParameterPart
    {
        private string _data;
        private string _name;

        public ParameterPart(string name, string data)
        {
            Name = name;
            Data = data;
        }

        public string Data { get { return _data; } private set { _data = value; } }

        public string Name { get { return _name; } set { _name = value; } }
    }
}
