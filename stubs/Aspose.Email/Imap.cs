// Stand-in for Aspose.Email's IMAP client (a paid library), handing the work on to MailKit. The
// QUADERIO_IMAP_SERVER setting ("host:port") points every connection at that server instead of the
// host and port the program names, so the providers' fixed hosts can be served by this machine.
// Folder paths use "\" between levels, as the program writes them.
using System;
using System.Linq;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;

namespace Aspose.Email.Clients.Imap
{
    public class ImapFolderInfo
    {
        internal ImapFolderInfo(IMailFolder folder)
        {
            Name = folder.FullName;
            TotalMessageCount = folder.Count;
        }

        public string Name { get; }
        public int TotalMessageCount { get; }
    }

    public class ImapClient : IDisposable
    {
        private readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();
        private readonly string host;
        private readonly int port;
        private readonly string username;
        private readonly string password;

        public ImapClient(string host, int port, string username, string password)
        {
            string server = Environment.GetEnvironmentVariable("QUADERIO_IMAP_SERVER");
            this.host = server != null ? server.Split(':')[0] : host;
            this.port = server != null && server.Contains(":") ? int.Parse(server.Split(':')[1]) : port;
            this.username = username;
            this.password = password;
        }

        /// <summary>Milliseconds a server operation may take.</summary>
        public int Timeout
        {
            get { return client.Timeout; }
            set { client.Timeout = value; }
        }

        /// <summary>Connects and signs in on first use; a refused sign-in throws.</summary>
        private MailKit.Net.Imap.ImapClient Connected
        {
            get
            {
                if (!client.IsConnected)
                    client.Connect(host, port, SecureSocketOptions.Auto);
                if (!client.IsAuthenticated)
                    client.Authenticate(username, password);
                return client;
            }
        }

        private string ServerPath(string folderName)
        {
            char separator = Connected.PersonalNamespaces[0].DirectorySeparator;
            return string.Join(separator.ToString(), folderName.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries));
        }

        private IMailFolder Folder(string folderName)
        {
            return Connected.GetFolder(ServerPath(folderName));
        }

        public ImapFolderInfo GetFolderInfo(string folderName)
        {
            IMailFolder folder = Folder(folderName);
            folder.Status(StatusItems.Count);
            return new ImapFolderInfo(folder);
        }

        public bool ExistFolder(string folderName)
        {
            try
            {
                Folder(folderName);
                return true;
            }
            catch (FolderNotFoundException)
            {
                return false;
            }
        }

        /// <summary>Creates the folder and any missing folders above it.</summary>
        public void CreateFolder(string folderName)
        {
            IMailFolder parent = Connected.GetFolder(Connected.PersonalNamespaces[0]);
            foreach (string name in ServerPath(folderName).Split(parent.DirectorySeparator))
                parent = parent.GetSubfolders().FirstOrDefault(f => f.Name == name) ?? parent.Create(name, true);
        }

        /// <summary>Stores the message in the folder; returns its UID as text.</summary>
        public string AppendMessage(string folderName, MailMessage message)
        {
            UniqueId? uid = Folder(folderName).Append(message.ToMime(), MessageFlags.Seen);
            return uid.HasValue ? uid.Value.ToString() : string.Empty;
        }

        public void Dispose()
        {
            if (client.IsConnected)
                client.Disconnect(true);
            client.Dispose();
        }
    }
}
