/*
 * Creates a folder and returns its path, by default next to the executing assembly. A non-blank
 * path argument wins, and folderName is then ignored. Otherwise folderName is combined with the
 * assembly's directory. If that directory is blank, onFailure is called and nothing is created.
 * The blank path is then returned as it is.
 */
using System.Reflection;

namespace Ralvorix.Service.Utilities.IO
{
    public static class FolderManager
    {
        public static string SafelyCreateFolder(string folderName, Action<string> onFailure = null, string path = "")
        {

            if (string.IsNullOrWhiteSpace(path))
            {
                //Get the executing assembly's directory
                string executingDir = GetExecutingFolderPath(onFailure);

                if (!string.IsNullOrWhiteSpace(executingDir))
                {
                    //Create the base dir
                    path = System.IO.Path.Combine(executingDir, folderName);
                }
            }

            if (!string.IsNullOrWhiteSpace(path))
            {
                //Guaranteed to create the directory if it does not already exist
                System.IO.Directory.CreateDirectory(path);
            }          

            return path;
        }

        public static string GetExecutingFolderPath(Action<string> onFailure = null)
        {
            // Location is empty for assemblies loaded without a file; onFailure then receives the
            // blank value itself, not a message.
            string executingDir = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            if (string.IsNullOrWhiteSpace(executingDir))
            {
                onFailure?.Invoke(executingDir);
            }

            return executingDir;
        }
    }
}
