// Stand-in for the Shell32 COM interop assembly ("Microsoft Shell Controls And Automation"; no
// registry serves it): the members the code calls, reaching the real "Shell.Application" COM
// object of Windows late bound, to resolve a shortcut's target.
using System;

namespace Shell32
{
    public class Shell
    {
        private readonly dynamic _shell = Activator.CreateInstance(Type.GetTypeFromProgID("Shell.Application", true));

        public Folder NameSpace(object dir)
        {
            dynamic folder = _shell.NameSpace(dir);
            return folder == null ? null : new Folder(folder);
        }
    }

    public class Folder
    {
        private readonly dynamic _folder;

        internal Folder(object folder) => _folder = folder;

        public FolderItem ParseName(string name)
        {
            dynamic item = _folder.ParseName(name);
            return item == null ? null : new FolderItem(item);
        }
    }

    public class FolderItem
    {
        private readonly dynamic _item;

        internal FolderItem(object item) => _item = item;

        /// <summary>The shortcut behind this item, as a ShellLinkObject; throws for an item that is no shortcut.</summary>
        public object GetLink => new ShellLinkObject(_item.GetLink);
    }

    public class ShellLinkObject
    {
        private readonly dynamic _link;

        internal ShellLinkObject(object link) => _link = link;

        public string Path => _link.Path;
    }
}
