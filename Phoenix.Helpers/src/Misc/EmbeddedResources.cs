using System;
using System.IO;
using System.Reflection;

namespace Phoenix.Helpers.Misc
{
    public static class EmbeddedResources
    {
        /// <summary>
        ///     Gets string content from an embedded resource file
        /// </summary>
        /// <param name="assemblyType">
        ///     The assembly type.
        /// </param>
        /// <param name="fileName">
        ///     The file name without path.
        /// </param>
        /// <returns>
        ///     Content of the embedded resource file.
        /// </returns>
        public static string GetString(Type assemblyType, string fileName)
        {
            string assemblyName = assemblyType.Assembly.GetName().Name;
            Assembly asm = Assembly.Load(assemblyName);
            string content;
            // The manifest name is formed as "<assembly name>.<fileName>", e.g. "Phoenix.Helpers"
            // and "data.txt" give "Phoenix.Helpers.data.txt", so fileName must include any folder
            // segments in dotted form.
            using (Stream stream = asm.GetManifestResourceStream(assemblyName + "." + fileName))
            {
                // A missing resource yields a null stream rather than an exception, so it is
                // turned into an IOException naming both the file and the assembly.
                if (stream == null)
                {
                    throw new IOException("Could not locate embedded resource '" + fileName + "' in assembly '" +
                                          assemblyName + "'");
                }
                content = new StreamReader(stream).ReadToEnd();
            }
            return content;
        }
    }
}
