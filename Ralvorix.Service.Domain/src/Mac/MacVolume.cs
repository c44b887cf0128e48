/*
 * Describes one volume as eight text properties stored exactly as set. Instances are attached to
 * devices through MacUsbDevice.Volumes.
 */
namespace Ralvorix.Service.Domain.Mac
{
    public class MacVolume
    {
        private string _name;
        private string _bsdName;
        private string _fileSystem;
        /// <summary>
        /// FreeSpace and Capacity are strings, so comparing them or computing used space needs
        /// parsing first. A plain text comparison would rank "9" above "10".
        /// </summary>
        private string _freeSpace;
        private string _mountPoint;
        private string _capacity;
        /// <summary>
        /// Writable is text rather than bool, so it can also be null when never set, a third state
        /// beyond true and false.
        /// </summary>
        private string _writable;
        private string _content;


        public MacVolume()
        {
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string BSDName
        {
            get { return _bsdName; }
            set { _bsdName = value; }
        }
        public string FileSystem
        {
            get { return _fileSystem; }
            set { _fileSystem = value; }
        }
        public string FreeSpace
        {
            get { return _freeSpace; }
            set { _freeSpace = value; }
        }
        public string MountPoint
        {
            get { return _mountPoint; }
            set { _mountPoint = value; }
        }
        public string Capacity
        {
            get { return _capacity; }
            set { _capacity = value; }
        }
        public string Writable
        {
            get { return _writable; }
            set { _writable = value; }
        }
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }
    }
}
