// Stand-in for Lotus Notes' Domino COM interface (a host program that cannot be had here). A database
// is kept as a local folder at its file path: each saved document is a numbered text file of
// "Item: value" lines, and the access list is "acl.txt".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Domino
{
    public enum ACLLEVEL { ACLLEVEL_READER }

    public interface NotesSession
    {
        string NotesVersion { get; }
        void Initialize(string password);
        NotesDatabase GetDatabase(string server, string file, bool createOnFail);
    }

    public class NotesSessionClass : NotesSession
    {
        public string NotesVersion => "Release 9.0.1";

        public void Initialize(string password)
        {
        }

        /// <summary>Opens the database at the path; with createOnFail a missing one is made.</summary>
        public NotesDatabase GetDatabase(string server, string file, bool createOnFail)
        {
            string path = file.StartsWith("notes://") ? Path.Combine(Path.GetTempPath(), "QuadeRio-Notes", file.Substring(8).Replace('/', '_')) : file;
            if (!Directory.Exists(path) && !createOnFail)
                throw new IOException("Database " + file + " has not been opened yet.");
            return new NotesDatabase(Directory.CreateDirectory(path).FullName);
        }
    }

    public class NotesDatabase
    {
        internal NotesDatabase(string path)
        {
            FilePath = path;
        }

        public string FilePath { get; }

        /// <summary>A new database at the path, refused when one is already there.</summary>
        public NotesDatabase CreateFromTemplate(string server, string file, bool inherit, int maxSize)
        {
            if (Directory.Exists(file) || File.Exists(file))
                throw new IOException("Database " + file + " already exists.");
            return new NotesDatabase(Directory.CreateDirectory(file).FullName);
        }

        public void GrantAccess(string name, ACLLEVEL level)
        {
            File.AppendAllText(Path.Combine(FilePath, "acl.txt"), name + ": " + level + Environment.NewLine);
        }

        public NotesDocument CreateDocument()
        {
            return new NotesDocument(this);
        }
    }

    public class NotesDocument
    {
        private readonly NotesDatabase database;
        private readonly Dictionary<string, string> items = new Dictionary<string, string>();
        private string file;

        internal NotesDocument(NotesDatabase database)
        {
            this.database = database;
        }

        public void ReplaceItemValue(string name, object value)
        {
            items[name] = Convert.ToString(value);
        }

        public bool Save(bool force, bool createResponse)
        {
            if (file == null)
                file = Path.Combine(database.FilePath, (Directory.GetFiles(database.FilePath, "*.txt").Count(f => !f.EndsWith("acl.txt")) + 1) + ".txt");
            File.WriteAllText(file, string.Concat(items.Select(i => i.Key + ": " + i.Value.Replace("\n", "\n ") + "\n")), new UTF8Encoding(false));
            return true;
        }
    }
}
