using Ralvorix.Service.Utilities.IO;
using Ralvorix.Service.Utilities.IpAddresses;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Ralvorix.Service.Utilities
{
    public class HttpMultipartParser
    {
        /// <summary>
        /// The whole body is parsed inside the constructor. Afterwards, Files and Parameters hold
        /// every part that was read.
        /// </summary>
        public class MultipartFormDataParser
        {
            private string mBoundary;
            private byte[] mBoundaryBytes;
            private string mFinalBoundary;
            private byte[] mFinalBoundaryBytes;

            private bool mFoundLast;
            private int mBinaryBufferSize;

            private Encoding mEncoding;
            private List<FilePart> mFiles;
            private Dictionary<string, ParameterPart> mParameters;

            /// <summary>
            /// These overloads default to UTF-8 and a 4096-byte buffer. A null boundary means it is
            /// read from the first line of the stream.
            /// </summary>
            public MultipartFormDataParser(Stream stream) : this(stream, null, System.Text.Encoding.UTF8, 4096) { }
            public MultipartFormDataParser(Stream stream, string boundary) : this(stream, boundary, System.Text.Encoding.UTF8, 4096) { }
            public MultipartFormDataParser(Stream stream, Encoding encoding) : this(stream, null, encoding, 4096) { }
            public MultipartFormDataParser(Stream stream, string boundary, Encoding encoding) : this(stream, boundary, encoding, 4096) { }
            public MultipartFormDataParser(Stream stream, Encoding encoding, int binaryBufferSize) : this(stream, null, encoding, binaryBufferSize) { }
            public MultipartFormDataParser(Stream stream, string boundary, Encoding encoding, int binaryBufferSize)
            {
                Parameters = new Dictionary<string, ParameterPart>();
                Files = new List<FilePart>();
                Encoding = encoding;
                BinaryBufferSize = binaryBufferSize;
                mFoundLast = false;

                using (var reader = new RebufferableBinaryReader(stream, Encoding, BinaryBufferSize))
                {
                    // Get the boundary by reading the first line only if it wasn't supplied
                    // Use the boundary, prefix '--' and postfix '--' 
                    if (boundary == null)
                    {
                        // The first line "--abc" gives the boundary "abc".
                        boundary = ReadFormDataBoundary(reader);
                    }

                    // For boundary "abc", mBoundary is "--abc" and mFinalBoundary is "--abc--".
                    // Both must use the same encoding as the body so the byte search can match.
                    mBoundary = "--" + boundary;
                    mFinalBoundary = mBoundary + "--";
                    mBoundaryBytes = Encoding.GetBytes(mBoundary);
                    mFinalBoundaryBytes = Encoding.GetBytes(mFinalBoundary);

                    ReadFormDataParameters(reader);
                }
            }

            /// <summary>
            /// Parsing is finished when the constructor returns, so a later change has no effect.
            /// </summary>
            public int BinaryBufferSize
            {
                get { return mBinaryBufferSize; }
                set { mBinaryBufferSize = value; }
            }

            public Encoding Encoding
            {
                get { return mEncoding; }
                private set { mEncoding = value; }
            }

            public List<FilePart> Files
            {
                get { return mFiles; }
                private set { mFiles = value; }
            }

            public Dictionary<string, ParameterPart> Parameters
            {
                get { return mParameters; }
                private set { mParameters = value; }
            }

            /// <summary>
            /// Read the boundary from the multipart/form-data HTTP request.
            /// </summary>
            private static string ReadFormDataBoundary(RebufferableBinaryReader reader)
            {
                // Assume the boundary always starts at the begining
                string boundary = new string(reader.ReadLine().Skip(2).ToArray());
                // Pushes the boundary line back, so ReadFormDataParameters still finds it as the
                // first boundary.
                reader.Buffer("--" + boundary + "\r\n");

                return boundary;
            }

            /// <summary>
            /// Find the first separator sequence in a byte array, starting at an offset.
            /// </summary>
            /// <param name="searchBytes">The byte array to search</param>
            /// <param name="offset">Offset to start the search</param>
            /// <returns>Index of the first occurance or -1</returns>
            private int IndexOf(ref byte[] searchBytes, int offset, int length)
            {
                byte[][] checkingBytes = new byte[2][]
                {
                    Encoding.GetBytes("\r\n--"),
                    Encoding.GetBytes("\r\n")
                };

                // Longest first, so "\r\n--" is tried before "\r\n".
                Array.Sort(checkingBytes, (x, y) => y.Length.CompareTo(x.Length));
                byte[] mySearchBytes = searchBytes;
                if (offset != 0)
                {
                    // The search runs on a copy that starts at the offset. The index found is
                    // shifted back by that offset so it refers to the full array.
                    mySearchBytes = searchBytes.Skip(offset).ToArray();
                }
                foreach (var check in checkingBytes)
                {
                    int index = SubsequenceFinder.Search(
                        mySearchBytes,
                        check
                        );
                    if (index != -1)
                    {
                        return index + offset;
                    }
                }

                return -1;
            }

            /// <summary>
            /// Returns the length of the separator found at the offset, or 0 when there is none.
            /// </summary>
            private int IsBoundary(ref byte[] search, int offset)
            {
                // Only the line break counts: the "--" after it belongs to the boundary itself
                // (mBoundary starts with it), so counting it too would cut two bytes off a file.
                byte[][] checkingBytes = new byte[1][]
                {
                    Encoding.GetBytes("\r\n")
                };
                // The result is 2 or 0 bytes in UTF-8.
                foreach (var bytes in checkingBytes)
                {
                    var flag = false;
                    for (int i = 0; i < bytes.Length; i++)
                    {
                        if (offset + i >= search.Length || bytes[i] != search[offset + i])
                        {
                            flag = false;
                            break;
                        }
                        flag = true;
                    }
                    if (flag)
                    {
                        return bytes.Length;
                    }
                }
                return 0;
            }

            /// <summary>
            /// Parses the HTTP request from the boundary till the end of the stream
            /// Will ignore any incomplete files
            /// </summary>
            private void ReadFormDataParameters(RebufferableBinaryReader reader)
            {
                string line;

                do
                {
                    line = reader.ReadLine();
                    // Any preamble before the first boundary line is skipped.
                    if (line == mBoundary) break; // Found start of boundary
                } while (line != null);

                if (line == null) throw new MultipartParseException("Unexpected end of stream whilst reading initial boundary");

                // Each ReadPart call consumes one part. The loop stops when a part reaches the
                // final boundary or has no headers.
                while (!mFoundLast)
                {
                    ReadPart(reader);
                }
            }

            /// <summary>
            /// Read the parameter name, filename, content type and main body
            /// </summary>
            private FilePart ReadFilePart(Dictionary<string, string> dispHeaders, RebufferableBinaryReader reader)
            {
                int length, start, end, read;
                byte[] buffer;

                // Not disposed here. It is rewound and handed to the returned FilePart.
                var file = new MemoryStream();

                //Setup the boundry buffers
                byte[]? mainBuffer = new byte[BinaryBufferSize];
                byte[]? tempBuffer = new byte[BinaryBufferSize];
                // Holds the previous chunk followed by the new one, so a boundary split across two
                // reads is still found. With 4096 this is 8192 bytes.
                byte[]? combineBuffer = new byte[BinaryBufferSize * 2];

                int mainLen = 0;

                buffer = tempBuffer;

                // Primes the first chunk. Each later pass reads one more chunk after it.
                mainLen = reader.Read(mainBuffer, 0, mainBuffer.Length);

                do
                {
                    length = reader.Read(buffer, 0, buffer.Length);

                    Array.Clear(combineBuffer, 0, combineBuffer.Length);
                    Buffer.BlockCopy(mainBuffer, 0, combineBuffer, 0, mainLen);
                    Buffer.BlockCopy(buffer, 0, combineBuffer, mainLen, length);

                    // The final boundary begins with the regular one, so at "--abc--" both
                    // searches return the same index. That tie goes to the final-boundary branch
                    // below.
                    int finalIndex = SubsequenceFinder.Search(combineBuffer, mFinalBoundaryBytes);
                    int finalLength = mFinalBoundaryBytes.Length;
                    int boundaryIndex = SubsequenceFinder.Search(combineBuffer, mBoundaryBytes);
                    int boundaryLength = mBoundaryBytes.Length;
                    end = -1;
                    read = 0;

                    if (finalIndex >= 0 && boundaryIndex >= 0)
                    {
                        if (boundaryIndex < finalIndex)
                        {
                            end = boundaryIndex;
                            read = boundaryLength;
                        }
                        else
                        {
                            end = finalIndex;
                            read = finalLength;
                            mFoundLast = true;
                        }
                    }
                    else if (boundaryIndex >= 0)
                    {
                        end = boundaryIndex;
                        read = boundaryLength;
                    }
                    else if (finalIndex >= 0)
                    {
                        end = finalIndex;
                        read = finalLength;
                        mFoundLast = true;
                    }

                    if (end != -1)
                    {
                        // The number of separator bytes after the boundary, which are skipped
                        // together with it.
                        var offset = IsBoundary(ref combineBuffer, end + read);
                        var len = Encoding.GetMaxByteCount(2);
                        var start_of_remainder = IndexOf(ref combineBuffer, Math.Max(0, end - len), len);

                        var start_offset = IsBoundary(ref combineBuffer, start_of_remainder);

                        // The file gets the combined bytes before the boundary, minus the
                        // line break that precedes the boundary.
                        file.Write(combineBuffer, 0, end - Encoding.GetBytes("\r\n").Length);

                        //Build remainder if there is one
                        start = end + read + offset;
                        int remainingBytes = (mainLen + length) - start;
                        // Whatever follows the boundary is given back to the reader, so the next
                        // ReadPart starts at that part's headers.
                        buffer = new byte[remainingBytes];
                        Buffer.BlockCopy(combineBuffer, start, buffer, 0, remainingBytes);

                        //Rebuffer the remainder
                        reader.Buffer(buffer);
                        file.Position = 0;
                        file.Flush();
                        break;
                    }

                    //End Boundry could be in this part of the Stream and the Start Boundry in the next so use mainLen is..
                    file.Write(mainBuffer, 0, mainLen);
                    file.Flush();

                    //Swap buffers 
                    byte[]? t = mainBuffer;
                    mainBuffer = buffer;
                    buffer = t;

                    mainLen = length;
                } while (mainLen != 0);
                // If no header supplies a value, the content type defaults to
                // application/octet-stream and the charset to utf-8.
                var containType = dispHeaders.ContainsKey("Content-Type") ? dispHeaders["Content-Type"] : "application/octet-stream";
                var charset = dispHeaders.ContainsKey("charset") ? dispHeaders["charset"] : "utf-8";
                return new FilePart(
                    dispHeaders["name"],
                    dispHeaders["filename"],
                    file,
                    containType,
                    charset);
            }

            /// <summary>
            /// Read the parameter name and main body
            /// </summary>
            private ParameterPart ReadParameterPart(Dictionary<string, string> dispHeaders, RebufferableBinaryReader reader)
            {
                System.Text.StringBuilder valueBuilder = new System.Text.StringBuilder();

                // Value lines are joined with a CRLF line break between them.
                string line = reader.ReadLine();
                // Read until we reach the boundary
                if (line != mBoundary && line != mFinalBoundary)
                {
                    while (line != mBoundary && line != mFinalBoundary)
                    {
                        if (line == null)
                            throw new MultipartParseException("Unexpected EOF in ReadParameterPart");

                        valueBuilder.Append(line);
                        line = reader.ReadLine();
                        if (line != mBoundary && line != mFinalBoundary)
                            valueBuilder.Append("\r\n");
                    }
                }

                // Check if this was the last parameter in the stream
                if (line == mFinalBoundary)
                    mFoundLast = true;

                // Throws KeyNotFoundException when the part has no name key.
                return new ParameterPart(dispHeaders["name"], valueBuilder.ToString());
            }
            /// <summary>
            /// Read the generic headers
            /// </summary>
            private void ReadPart(RebufferableBinaryReader reader)
            {
                string line;

                // This is the headers of the field
                // Subsequent CRLF is assumed when reaching the actual data content
                Dictionary<string, string> dispHeaders = new Dictionary<string, string>();
                // Reads header lines until the blank line that separates headers from the body.
                for (line = reader.ReadLine(); line != string.Empty; line = reader.ReadLine())
                {
                    if (line == null)
                    {
                        throw new MultipartParseException("Unexpected EOF in ReadFormDataContentHeaders");
                    }
                    // A boundary before the blank line means the part has no body, which is
                    // treated as a parse error.
                    if (line == mBoundary || line == mFinalBoundary)
                    {
                        throw new MultipartParseException("Unexpected EOF in ReadParameterPart");
                    }

                    // Content headers is what we need because it holds the important data
                    var lineParts = line.Split(';').Select(s => s.Split('=')).ToDictionary(
                            val => val.Length > 1 ? val[0].Trim() : val[0].Split(':')[0].Trim(),
                            val => val.Length > 1 ? val[1].Trim().Trim('"') : (val[0].Contains(':') ? val[0].Substring(val[0].IndexOf(':') + 1).Trim() : null)
                        );
                    // Keys and values are trimmed and quotes are removed. The line
                    // Content-Disposition: form-data; name="a" gives the key "Content-Disposition"
                    // with the value "form-data", and the key "name" with the value a.
                    try
                    {
                        foreach (var item in lineParts)
                        {
                            dispHeaders.Add(item.Key, item.Value);
                        }
                    }
                    catch (ArgumentException)
                    {
                        // A key that already came from an earlier header line of the same part is
                        // rejected.
                        throw new MultipartParseException("Multiple headers headers of a single type");
                    }
                }

                // A filename key makes this a file part, with or without a value. Parameter names
                // must be unique, or Parameters.Add throws.
                if (dispHeaders.ContainsKey("filename"))
                {
                    var part = ReadFilePart(dispHeaders, reader);
                    this.Files.Add(part);
                }
                //The field must be a string param
                else if (dispHeaders.Count > 0)
                {
                    //Write the main content data
                    var part = ReadParameterPart(dispHeaders, reader);

                    //Add to post params
                    this.Parameters.Add(part.Name, part);
                }
                else
                {
                    // A part with no headers at all stops parsing.
                    mFoundLast = true;
                }
            }
        }
    }
}
