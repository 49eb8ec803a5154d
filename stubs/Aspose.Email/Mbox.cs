// Stand-in for Aspose.Email (a paid library, not served here): reading an MBOX file message by
// message, handed on to MimeKit's MBOX parser.
using System;
using System.IO;
using MimeKit;

namespace Aspose.Email.Storage.Mbox
{
    public class MboxrdStorageReader : IDisposable
    {
        private readonly Stream stream;
        private readonly MimeParser parser;

        public MboxrdStorageReader(string path, bool leaveOpen)
        {
            stream = File.OpenRead(path);
            parser = new MimeParser(stream, MimeFormat.Mbox);
        }

        /// <summary>The next message of the file, or null after the last.</summary>
        public MailMessage ReadNextMessage()
        {
            return parser.IsEndOfStream ? null : MailMessage.FromMime(parser.ParseMessage());
        }

        public void Dispose()
        {
            stream.Dispose();
        }
    }
}
