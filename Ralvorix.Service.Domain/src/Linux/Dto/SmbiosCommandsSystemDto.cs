/*
 * Carries a system's identity values read from SMBIOS: manufacturer, model, version, serial, UUID,
 * SKU and wake-up text. Each property only reads or writes its own private field, with no parsing,
 * trimming or validation. A null stays null, and any text a caller sets comes back unchanged.
 */
using System;

namespace Ralvorix.Service.Domain.Linux.Dto
{
    public class SmbiosCommandsSystemDto
    {
        public SmbiosCommandsSystemDto()
        {
        }
        public string Manufacturer
        {
            get { return this.manufacturer; }
            set { this.manufacturer = value; }
        }

        public string Model
        {
            get { return this.model; }
            set { this.model = value; }
        }

        public string Version
        {
            get { return this.version; }
            set { this.version = value; }
        }

        public string Serial
        {
            get { return this.serial; }
            set { this.serial = value; }
        }

        /// <summary>
        /// Uuid is a string, not a Guid, so text in any format is stored and no parse can fail.
        /// </summary>
        public string Uuid
        {
            get { return this.uuid; }
            set { this.uuid = value; }
        }

        public string SystemSku
        {
            get { return this.systemSku; }
            set { this.systemSku = value; }
        }

        /// <summary>
        /// WakeupTime is text like every other member here; nothing in this class turns it into a
        /// time value.
        /// </summary>
        public string WakeupTime
        {
            get { return this.wakeupTime; }
            set { this.wakeupTime = value; }
        }
        private string manufacturer;
        private string model;
        private string version;
        private string serial;
        private string uuid;
        private string systemSku;
        private string wakeupTime;
    }
}
