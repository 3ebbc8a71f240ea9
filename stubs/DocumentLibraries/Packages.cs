// Stand-in support: the Open XML packages of the Word, Excel and PowerPoint stand-ins are kept
// open on an expandable copy of their file in memory.
using System.IO;

namespace DocumentLibraries
{
    static class Packages
    {
        internal static MemoryStream Read(string file)
        {
            var stream = new MemoryStream();
            byte[] data = File.ReadAllBytes(file);
            stream.Write(data, 0, data.Length);
            stream.Position = 0;
            return stream;
        }
    }
}
