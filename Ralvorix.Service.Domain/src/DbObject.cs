namespace Ralvorix.Service.Domain
{
    /// <summary> Represents an object all objects inherit </summary>
    public class DbObject
    {
        /// <summary>
        /// Base shape shared by database-backed objects.
        /// </summary>
        public string DbObjName { get; set; }
        public string Query { get; set; }
        public string Comment { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// Defaults to false rather than null, so a new object is not restricted unless set.
        /// </summary>
        public bool? HdOverseerOnly { get; set; } = false;
    }
}
