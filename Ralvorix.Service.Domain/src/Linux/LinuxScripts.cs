/*
 * Pairs each shell command with sudo settings (LinuxScript) and groups the commands by category
 * (LinuxScripts), filling a fixed default set in the constructor.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux.Enums;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxScript
    {
        /// <summary>
        /// A new LinuxScript has no command text and both sudo flags false.
        /// </summary>
        private string _Script = null;
        private bool _UseSudo = false;
        private bool _SudoRequired = false;

        public LinuxScript()
        {
        }

        public string Script
        {
            get
            {
                return _Script;
            }
            set
            {
                _Script = value;
            }
        }

        public bool UseSudo
        {
            get
            {
                return _UseSudo;
            }
            set
            {
                _UseSudo = value;
            }
        }

        public bool SudoRequired
        {
            get
            {
                return _SudoRequired;
            }
            set
            {
                _SudoRequired = value;
            }
        }
    }

    public class LinuxScripts
    {
        /// <summary>
        /// Each category maps to a list, so one category can hold several commands.
        /// </summary>
        private Dictionary<LinuxScriptCategory, List<LinuxScript>> _LinuxScriptCollection = null;

        public LinuxScripts()
        {
            // The constructor fills four categories, each with one command. SudoRequired is left
            // false for every one of them.
            LinuxScriptCollection = new Dictionary<LinuxScriptCategory, List<LinuxScript>>()
            {
                { LinuxScriptCategory.harddiskInfo, new List<LinuxScript>() { new LinuxScript() { Script = "/bin/df -Tk | /usr/bin/awk '{print $1\"|\"$2\"|\"$7}'" } } },
                { LinuxScriptCategory.hostname, new List<LinuxScript>() { new LinuxScript() { Script = "/bin/uname -n" } } },
                { LinuxScriptCategory.hardwareInfo, new List<LinuxScript>() { new LinuxScript() { Script = "/usr/sbin/dmidecode", UseSudo = true } } },
                { LinuxScriptCategory.systemInfo, new List<LinuxScript>() { new LinuxScript() { Script = "/bin/uname -a" } } }
            };
        }

        public Dictionary<LinuxScriptCategory, List<LinuxScript>> LinuxScriptCollection
        {
            get
            {
                return _LinuxScriptCollection;
            }
            set
            {
                _LinuxScriptCollection = value;
            }
        }
    }
}
