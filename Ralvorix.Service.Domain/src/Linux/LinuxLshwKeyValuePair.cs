using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Linux
{
    /// <summary>
    /// JsonObject makes Json.NET treat this type as a JSON object contract with
    /// Name and Value properties.
    /// </summary>
    [JsonObject]
    public class LinuxLshwKeyValuePair
    {
        public LinuxLshwKeyValuePair()
        {
        }
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
        private string name;
        private string value;
    }
}
