namespace Ralvorix.Service.Domain.vCenter
{
	/// <summary>
	/// Datastore cluster DRS Pod config rule
	/// </summary>
	public class DatastoreClusterDrsPodConfigRule : IEntity
	{
		/// <inheritdoc cref="IEntity" />
		public int Id { get; set; }
		
		/// <summary>
		/// Foreign key - datastore cluster id
		/// </summary>
		public int DatastoreClusterId { get; set; }

		/// <summary>
		/// Name
		/// </summary>
		public string Name { get; set; }


		/// <summary>
		/// Enabled
		/// </summary>
		public bool? Enabled { get; set; }

		/// <summary>
		/// Type
		/// </summary>
		public int? Type { get; set; }
	}
}
