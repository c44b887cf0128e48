/*
 * Carries nine accessibility settings as raw strings. An instance is created empty, and each
 * property passes straight through to its backing field, so the object keeps whatever text it is
 * given with no conversion to boolean or numeric forms.
 */
namespace Ralvorix.Service.Domain.Mac
{
    public class MacUniversalAccess
    {
        private string _cursorMag;
        private string _display;
        private string _flashScreen;
        private string _mouseKeys;
        private string _slowKeys;
        private string _stickyKeys;
        private string _voiceover;
        private string _zoom;
        /// <summary>
        /// ZoomMode is stored separately from Zoom and nothing ties them together: setting one
        /// leaves the other unchanged, including when one of them is null.
        /// </summary>
        private string _zoomMode;

        public MacUniversalAccess()
        {
        }

        /// <summary>
        /// Any numeric or boolean use of these values requires the caller to parse them first,
        /// because every property here is a string.
        /// </summary>
        public string CursorMag
        {
            get { return _cursorMag; }
            set { _cursorMag = value; }
        }
        public string Display
        {
            get { return _display; }
            set { _display = value; }
        }
        public string FlashScreen
        {
            get { return _flashScreen; }
            set { _flashScreen = value; }
        }
        public string MouseKeys
        {
            get { return _mouseKeys; }
            set { _mouseKeys = value; }
        }
        public string SlowKeys
        {
            get { return _slowKeys; }
            set { _slowKeys = value; }
        }
        public string StickyKeys
        {
            get { return _stickyKeys; }
            set { _stickyKeys = value; }
        }
        public string Voiceover
        {
            get { return _voiceover; }
            set { _voiceover = value; }
        }
        public string Zoom
        {
            get { return _zoom; }
            set { _zoom = value; }
        }
        public string ZoomMode
        {
            get { return _zoomMode; }
            set { _zoomMode = value; }
        }
    }
}
