/*
 * Writes an object to a file and reads it back. It uses XML serialization when the file name's
 * last dot-separated part is "xml" in any case, and indented JSON otherwise. Both directions build
 * the full path by joining directory and file name with a backslash, and both throw a plain
 * Exception if the directory does not exist.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Ralvorix.Service.Utilities
{
    public class ObjectSerializer
    {
        public void Serialize(object obj, string path, string filename)
        {
            if (!Directory.Exists(path))
            {
                throw new Exception($"Path: {path} not found");
            }
            // A backslash is added only when the path lacks one, so C:\data and C:\data\ both give
            // C:\data\x.json.
            var fullfilename = $"{path}{(path.EndsWith(@"\") ? string.Empty : @"\")}{filename}";
            if (!File.Exists(fullfilename))
            {
                File.Create(fullfilename).Dispose();
            }
            if (GetExtension(filename).Equals("xml"))
            {
                var serializer = new XmlSerializer(obj.GetType());
                using (System.IO.TextWriter writer = new StreamWriter(fullfilename))
                {
                    serializer.Serialize(writer, obj);
                }
            }
            else
            {
                // Reference loops are skipped instead of throwing, so objects that point back to a
                // parent still serialize.
                var serializedObject = JsonConvert.SerializeObject(obj, Formatting.Indented, new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                });
                File.WriteAllText(fullfilename, serializedObject);
            }
        }

        public object DeSerialize(Type type, string path, string filename)
        {
            object deserializedObject = null;
            if (!Directory.Exists(path))
            {
                throw new Exception($"Path: {path} not found");
            }
            var fullfilename = $"{path}{(path.EndsWith(@"\") ? string.Empty : @"\")}{filename}";

            if (!File.Exists(fullfilename))
            {
                throw new Exception($"{fullfilename} does not exists!");
            }
            if (GetExtension(filename).Equals("xml"))
            {
                var serializer = new XmlSerializer(type);
                using (System.IO.TextReader stream = new StreamReader(fullfilename))
                {
                    deserializedObject = serializer.Deserialize(stream);
                }
            }
            else
            {
                var text = File.ReadAllText(fullfilename);
                deserializedObject = JsonConvert.DeserializeObject(text, type);
            }

            return deserializedObject;
        }

        static string GetExtension(string input)
        {
            // A name with no dot returns the whole name lowercased, so a file named just "xml"
            // also takes the XML path.
            var data = input.Split('.');
            return data[data.Length - 1].ToLowerInvariant();
        }

    }
}
