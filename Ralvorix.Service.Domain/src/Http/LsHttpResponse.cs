/*
 * Carries the body text, status code and a success flag of one HTTP response as mutable
 * properties.
 */
using System.Net;

namespace Ralvorix.Service.Domain.Http
{
    public class LsHttpResponse
    {
        #region [Properties]

        private string _content = null;
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        HttpStatusCode _statusCode = default(HttpStatusCode);
        public HttpStatusCode StatusCode
        {
            get { return _statusCode; }
            set { _statusCode = value; }
        }

        /// <summary>
        /// Set independently of StatusCode, and nothing here derives it from the code, so the two
        /// can disagree.
        /// </summary>
        bool _isSuccess = false;
        public bool IsSuccess
        {
            get { return _isSuccess; }
            set { _isSuccess = value; }
        }

        #endregion
    }
}
