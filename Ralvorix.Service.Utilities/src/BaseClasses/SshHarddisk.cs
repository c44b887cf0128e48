/*
 *  @name Ralvorix.Service.Utilities.Unopinionated.BaseClasses.SshHarddisk
 *  @description (BaseClasses) Contains an SSH Harddisk.
 */

namespace Ralvorix.Service.Utilities.BaseClasses
{
	/// <summary>
	/// Sizes, usage and mount point are all text, null until set. Nothing checks that Used plus
	/// Available matches Size.
	/// </summary>
	public class SshHarddisk
	{
		private string available;

		private string filesystem;

		/// <summary>
		/// Backs MountedOn.
		/// </summary>
		private string mounted;

		private string size;

		private string usepct;

		private string used;

		public SshHarddisk()
		{
		}

		public string Available
		{
			get
			{
				return available;
			}
			set
			{
				available = value;
			}
		}

		public string Filesystem
		{
			get
			{
				return filesystem;
			}
			set
			{
				filesystem = value;
			}
		}

		public string MountedOn
		{
			get
			{
				return mounted;
			}
			set
			{
				mounted = value;
			}
		}

		public string Size
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
			}
		}

		public string UsePct
		{
			get
			{
				return usepct;
			}
			set
			{
				usepct = value;
			}
		}

		public string Used
		{
			get
			{
				return used;
			}
			set
			{
				used = value;
			}
		}
	}
}
