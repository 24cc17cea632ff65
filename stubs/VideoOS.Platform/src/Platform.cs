// Stand-in (stubs/VideoOS.Platform) for the video-management SDK's configuration items: the
// cameras of the sites added through SDK.Environment.AddServer and logged in to, as read from
// the site file (Login.Site).
using System;
using System.Collections.Generic;
using System.Linq;

namespace VideoOS.Platform
{
    public class Configuration
    {
        public static Configuration Instance { get; internal set; }

        public List<Item> GetItems()
        {
            lock (SDK.Environment.Sites)
            {
                return SDK.Environment.Sites.Where(site => site.LoggedIn).SelectMany(site => site.Cameras).ToList();
            }
        }

        public List<Item> GetItemsByKind(Guid kind)
        {
            return GetItems().Where(item => item.FQID.Kind == kind).ToList();
        }
    }

    public static class Kind
    {
        public static readonly Guid Camera = Guid.NewGuid();
        public static readonly Guid Server = Guid.NewGuid();
        public static readonly Guid Folder = Guid.NewGuid();
    }

    public enum FolderType
    {
        No
    }

    public class FQID
    {
        public Guid ObjectId { get; set; }
        public Guid Kind { get; set; }
        public FolderType FolderType { get; set; }
    }

    public class Item
    {
        public Item(FQID fqid, string name)
        {
            FQID = fqid;
            Name = name;
        }

        public FQID FQID { get; }
        public string Name { get; }

        /// <summary>
        /// The image file whose pixels a camera's live source delivers.
        /// </summary>
        internal string ImageFile { get; set; }

        public List<Item> GetChildren()
        {
            return new List<Item>();
        }
    }
}
