// Stand-in for Aspose.Email's Exchange Web Services client (a paid library; no Exchange server can be
// had here). Mailboxes are local folders under a root the QUADERIO_EWS_ROOT setting names (default
// %TEMP%/QuadeRio-EWS): a folder per mailbox address, its well-known folders as subfolders, and
// messages as .eml files. A folder's URI is its path; a URI that is not a full path lies in the
// mailbox being worked in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.PersonalInfo;

namespace Aspose.Email.Clients
{
    /// <summary>A credential that carries an OAuth access token instead of a password.</summary>
    public class OAuthNetworkCredential : NetworkCredential
    {
        public OAuthNetworkCredential(string accessToken) : base(string.Empty, accessToken)
        {
        }
    }
}

namespace Aspose.Email.PersonalInfo
{
    public class EmailAddress : MailAddress
    {
        public EmailAddress(string address, string displayName) : base(address, displayName)
        {
        }
    }

    public class Contact
    {
        public string DisplayName { get; set; }
        public List<EmailAddress> EmailAddresses { get; } = new List<EmailAddress>();
    }
}

namespace Aspose.Email.Clients.Exchange
{
    public enum ExchangeFolderType { Appointment, Contact, Task }

    public class ExchangeFolderInfo
    {
        public ExchangeFolderInfo()
        {
        }

        internal ExchangeFolderInfo(string uri)
        {
            Uri = uri;
            DisplayName = Path.GetFileName(uri);
        }

        public string Uri { get; }
        public string DisplayName { get; }
    }

    public class ExchangeMailboxInfo
    {
        internal ExchangeMailboxInfo(string root)
        {
            RootUri = root;
        }

        public string RootUri { get; }
        public string InboxUri => Path.Combine(RootUri, "Inbox");
        public string DeletedItemsUri => Path.Combine(RootUri, "Deleted Items");
        public string DraftsUri => Path.Combine(RootUri, "Drafts");
        public string SentItemsUri => Path.Combine(RootUri, "Sent Items");
        public string OutboxUri => Path.Combine(RootUri, "Outbox");
        public string JournalUri => Path.Combine(RootUri, "Journal");
        public string CalendarUri => Path.Combine(RootUri, "Calendar");
        public string ContactsUri => Path.Combine(RootUri, "Contacts");
        public string TasksUri => Path.Combine(RootUri, "Tasks");
        public string NotesUri => Path.Combine(RootUri, "Notes");

        internal IEnumerable<string> WellKnownFolders =>
            new[] { InboxUri, DeletedItemsUri, DraftsUri, SentItemsUri, OutboxUri, JournalUri, CalendarUri, ContactsUri, TasksUri, NotesUri };
    }
}

namespace Aspose.Email.Clients.Exchange.WebService
{
    public enum ItemChoice { SmtpAddress }

    public interface IEWSClient : IDisposable
    {
        bool UseSlashAsFolderSeparator { get; set; }
        ExchangeMailboxInfo GetMailboxInfo();
        ExchangeMailboxInfo GetMailboxInfo(string mailboxAddress);
        Contact[] GetMailboxes();
        ExchangeFolderInfo GetFolderInfo(string folderUri);
        bool FolderExists(string parentFolderUri, string folderName, out ExchangeFolderInfo folderInfo);
        ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName);
        ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName, ExchangeFolderType folderType);
        void ImpersonateUser(ItemChoice choice, string address);
        string AppendMessage(string folderUri, MailMessage message);
    }

    public static class EWSClient
    {
        /// <summary>The folder holding the mailboxes.</summary>
        public static string MailboxRoot =>
            Environment.GetEnvironmentVariable("QUADERIO_EWS_ROOT") ?? Path.Combine(Path.GetTempPath(), "QuadeRio-EWS");

        public static IEWSClient GetEWSClient(string mailboxUri, ICredentials credentials)
        {
            NetworkCredential credential = credentials as NetworkCredential;
            // The sign-in stand-in's token names its account after the last ':'.
            if (credential is OAuthNetworkCredential)
                return GetEWSClient(mailboxUri, credential.Password.Substring(credential.Password.LastIndexOf(':') + 1), credential.Password);
            return GetEWSClient(mailboxUri, credential?.UserName, credential?.Password);
        }

        public static IEWSClient GetEWSClient(string mailboxUri, string username, string password)
        {
            return GetEWSClient(mailboxUri, username, password, string.Empty);
        }

        /// <summary>Signs in as a user; a user without a mailbox here is refused.</summary>
        public static IEWSClient GetEWSClient(string mailboxUri, string username, string password, string domain)
        {
            // Only the username is checked, against a folder under MailboxRoot, while the mailbox
            // URI, password and domain are ignored in this stub; Aspose sends the credentials to
            // the Exchange server at that URI and is refused there if they are wrong.
            if (string.IsNullOrEmpty(username) || !Directory.Exists(Path.Combine(MailboxRoot, username)))
                throw new WebException("The remote server returned an error: (401) Unauthorized.");
            return new LocalEwsClient(username);
        }

        private class LocalEwsClient : IEWSClient
        {
            private string user;
            private bool disposed;

            public LocalEwsClient(string user)
            {
                this.user = user;
            }

            public bool UseSlashAsFolderSeparator { get; set; }

            public ExchangeMailboxInfo GetMailboxInfo()
            {
                return GetMailboxInfo(user);
            }

            public ExchangeMailboxInfo GetMailboxInfo(string mailboxAddress)
            {
                string root = Path.Combine(MailboxRoot, mailboxAddress ?? string.Empty);
                if (string.IsNullOrEmpty(mailboxAddress) || !Directory.Exists(root))
                    throw new WebException("The mailbox " + mailboxAddress + " does not exist.");
                ExchangeMailboxInfo info = new ExchangeMailboxInfo(root);
                // Opening a mailbox here creates any missing well-known folders on disk, which
                // Aspose does not do on the server.
                foreach (string folder in info.WellKnownFolders)
                    Directory.CreateDirectory(folder);
                return info;
            }

            public Contact[] GetMailboxes()
            {
                return Directory.GetDirectories(MailboxRoot).OrderBy(d => d).Select(d => Path.GetFileName(d)).Select(address =>
                {
                    Contact contact = new Contact { DisplayName = address.Split('@')[0] };
                    contact.EmailAddresses.Add(new EmailAddress(address, contact.DisplayName));
                    return contact;
                }).ToArray();
            }

            private string Resolve(string folderUri)
            {
                if (disposed)
                    throw new ObjectDisposedException("EWSClient");
                return Path.IsPathRooted(folderUri) ? folderUri : Path.Combine(MailboxRoot, user, folderUri);
            }

            private string FolderPath(string parentFolderUri, string folderName)
            {
                string name = UseSlashAsFolderSeparator ? folderName.Replace('/', Path.DirectorySeparatorChar) : folderName.Replace('/', '_');
                return Path.Combine(Resolve(parentFolderUri), name);
            }

            public ExchangeFolderInfo GetFolderInfo(string folderUri)
            {
                if (!Directory.Exists(Resolve(folderUri)))
                    throw new WebException("The folder " + folderUri + " does not exist.");
                return new ExchangeFolderInfo(Resolve(folderUri));
            }

            public bool FolderExists(string parentFolderUri, string folderName, out ExchangeFolderInfo folderInfo)
            {
                string path = FolderPath(parentFolderUri, folderName);
                folderInfo = Directory.Exists(path) ? new ExchangeFolderInfo(path) : null;
                return folderInfo != null;
            }

            public ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName)
            {
                return new ExchangeFolderInfo(Directory.CreateDirectory(FolderPath(parentFolderUri, folderName)).FullName);
            }

            public ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName, ExchangeFolderType folderType)
            {
                // The folder type is ignored in this stub, so every new folder is a plain folder;
                // Aspose creates it as a calendar, contacts or tasks folder as asked.
                return CreateFolder(parentFolderUri, folderName);
            }

            public void ImpersonateUser(ItemChoice choice, string address)
            {
                GetMailboxInfo(address);
                user = address;
            }

            /// <summary>Stores the message in the folder as the next numbered .eml file; returns its URI.</summary>
            public string AppendMessage(string folderUri, MailMessage message)
            {
                folderUri = GetFolderInfo(folderUri).Uri;
                string path = Path.Combine(folderUri, (Directory.GetFiles(folderUri, "*.eml").Length + 1) + ".eml");
                message.Save(path);
                return path;
            }

            public void Dispose()
            {
                disposed = true;
            }
        }
    }
}
