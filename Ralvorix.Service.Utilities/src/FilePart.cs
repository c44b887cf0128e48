/*
 * Holds one named file: a field name, a file name, a content stream, and a content type and
 * disposition, which the short constructor sets to empty strings. The stream is exposed read-only
 * and is never disposed here, so its lifetime stays with the caller.
 */
using System.IO;

namespace Ralvorix.Service.Utilities;

public class FilePart
{
    private Stream _data;
    public FilePart(string name, string fileName, Stream data) : this(name, fileName, data, "", "")
    { }
    public FilePart(string name, string fileName, Stream data, string contentType, string contentDisposition)
    {
        this.Name = name;
        this.FileName = fileName;
        this._data = data;
        this.ContentType = contentType;
        this.ContentDisposition = contentDisposition;
    }

    public Stream Data => _data;

    public string FileName { get; set; }
    public string Name { get; set; }
    public string ContentType { get; set; }
    public string ContentDisposition { get; set; }
}
