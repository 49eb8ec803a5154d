// Stand-in for Aspose.Email's Outlook PST store (a paid library; no served package writes PST, and a
// PST writer would outgrow all its callers). The store is one file: a zip holding a folder per PST
// folder, each message as a numbered .eml file, and the store's display name in "displayname.txt".
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion { Unicode }

    public class StoreInfo
    {
        internal string DisplayName { get; private set; }

        public void ChangeDisplayName(string displayName)
        {
            DisplayName = displayName;
        }
    }

    public class FolderInfo
    {
        private readonly ZipArchive archive;
        private readonly string path;
        private int count;

        internal FolderInfo(ZipArchive archive, string path)
        {
            this.archive = archive;
            this.path = path;
            if (path.Length > 0)
                archive.CreateEntry(path);
        }

        public FolderInfo AddSubFolder(string name)
        {
            return new FolderInfo(archive, path + name.Replace('/', '_').Replace('\\', '_') + "/");
        }

        public void AddMessage(MapiMessage message)
        {
            using (Stream stream = archive.CreateEntry(path + (++count) + ".eml").Open())
                message.Source.Save(stream);
        }
    }

    public class PersonalStorage : IDisposable
    {
        private readonly ZipArchive archive;

        private PersonalStorage(string path)
        {
            archive = new ZipArchive(File.Create(path), ZipArchiveMode.Create);
            RootFolder = new FolderInfo(archive, string.Empty);
        }

        public StoreInfo Store { get; } = new StoreInfo();
        public FolderInfo RootFolder { get; }

        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            return new PersonalStorage(path);
        }

        public void Dispose()
        {
            using (StreamWriter writer = new StreamWriter(archive.CreateEntry("displayname.txt").Open(), new UTF8Encoding(false)))
                writer.Write(Store.DisplayName ?? string.Empty);
            archive.Dispose();
        }
    }
}
