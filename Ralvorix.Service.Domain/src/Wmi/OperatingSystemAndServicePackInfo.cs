/*
 * Mutable holder for an operating system's name, language, version string and service pack
 * version; each property only reads and writes its backing field, with no checks or defaults.
 */
namespace Ralvorix.Service.Domain.Wmi
{
	public class OperatingSystemAndServicePackInfo
	{
		private string _osName;
		private string _osLanguage;
		private string _versionString;
		private string _servicePackVersion;

		public OperatingSystemAndServicePackInfo()
        {
        }
		public string OsName
		{
			get { return _osName; }
			set { _osName = value; }
		}

		public string OsLanguage
		{
			get { return _osLanguage; }
			set { _osLanguage = value; }
		}

		public string VersionString
		{
			get { return _versionString; }
			set { _versionString = value; }
		}

		public string ServicePackVersion
		{
			get { return _servicePackVersion; }
			set { _servicePackVersion = value; }
		}
	}
}
