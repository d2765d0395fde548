/*
 * Gets the directory of the given assembly's code base as a local path, always ending in a
 * backslash.
 */
using System.IO;
using System.Reflection;

namespace Talnetro.Core.CommandLine
{
    public class ApplicationPathUtility
    {
        public static string GetApplicationPath(Assembly entryAssembly)
        {
            var uri = new System.Uri(entryAssembly.GetName().CodeBase);
            return Path.GetDirectoryName(uri.LocalPath) + @"\";
        }
    }
}
