namespace Ralvorix.Service.Domain.Oid
{
	/// <summary>
	/// Key for oid target
	/// </summary>
	public class OidKey
	{
		//conversion factory
		public OidKey()
		{
		}

		//Database
		public int OidKeyId { get; set; }
		/// <summary>
		/// Links the key to its OidTarget; Label and Key are kept as given.
		/// </summary>
		public int TargetId { get; set; }
		public string Label { get; set; }
		public string Key { get; set; }
	}
}
