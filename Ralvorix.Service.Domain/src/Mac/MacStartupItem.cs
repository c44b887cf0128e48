/*
 * Holds one startup item as six plain text fields that callers fill through the property setters
 * after the parameterless constructor. Nothing is parsed, checked or derived.
 */
namespace Ralvorix.Service.Domain.Mac
{
    public class MacStartupItem
    {
        private string _name;
        private string _description;
        private string _location;
        private string _provides;
        private string _requires;
        /// <summary>
        /// Every field starts as null and stays null until its setter runs, so readers must treat
        /// null as "not set" rather than as an empty value.
        /// </summary>
        private string _orderPref;

        public MacStartupItem()
        {
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }
        public string Provides
        {
            get { return _provides; }
            set { _provides = value; }
        }
        public string Requires
        {
            get { return _requires; }
            set { _requires = value; }
        }
        public string OrderPref
        {
            get { return _orderPref; }
            set { _orderPref = value; }
        }
    }
}
