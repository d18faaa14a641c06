// Stand-in for the third-party NVelocity template engine, which no registry serves.
using System.Collections.Generic;
using System.IO;

namespace NVelocity.Util
{
    public static class StringUtils
    {
        /// <summary>
        /// Normalises a resource path: '/' and '\' become Path.DirectorySeparatorChar, the result starts with one
        /// separator, empty and "." segments go, ".." removes the segment before it. Null when ".." climbs above the
        /// root (or the path is null).
        /// </summary>
        public static string NormalizePath(string path)
        {
            if (path == null)
            {
                return null;
            }
            char separator = Path.DirectorySeparatorChar;
            List<string> segments = new List<string>();
            foreach (string segment in path.Replace('\\', separator).Replace('/', separator).Split(separator))
            {
                if (segment.Length == 0 || segment == ".")
                {
                    continue;
                }
                if (segment == "..")
                {
                    if (segments.Count == 0)
                    {
                        return null;
                    }
                    segments.RemoveAt(segments.Count - 1);
                    continue;
                }
                segments.Add(segment);
            }
            return separator + string.Join(separator.ToString(), segments);
        }
    }
}
