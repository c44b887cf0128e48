/*
 * Thrown when the service lifetime reports that stopping was requested.
 */
using System;

namespace Ralvorix.Service.Utilities.RalvorixServiceLifetime
{
    public class RalvorixServiceStopException : Exception
    {
        public RalvorixServiceStopException() { }
    }
}
