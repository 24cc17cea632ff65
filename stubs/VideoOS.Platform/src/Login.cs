// Stand-in (stubs/VideoOS.Platform) for a video-management site: its cameras are read from the
// site file VideoOS.Site.txt beside the program. One camera a line, "<GUID>;<image file>;<name>";
// an image path is taken from the file's folder unless it is absolute; empty lines and lines
// starting with '#' are skipped.
using System;
using System.Collections.Generic;
using System.IO;

namespace VideoOS.Platform.Login
{
    public class Site
    {
        public static readonly string FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VideoOS.Site.txt");

        public Site(Uri uri)
        {
            Uri = uri;
            foreach (string line in File.ReadAllLines(FileName))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] fields = line.Split(new[] { ';' }, 3);
                var fqid = new FQID { ObjectId = Guid.Parse(fields[0]), Kind = Kind.Camera, FolderType = FolderType.No };
                Cameras.Add(new Item(fqid, fields[2].Trim()) { ImageFile = Path.Combine(Path.GetDirectoryName(FileName), fields[1].Trim()) });
            }
        }

        public Uri Uri { get; }
        internal bool LoggedIn { get; set; }
        public List<Item> Cameras { get; } = new List<Item>();
    }
}
