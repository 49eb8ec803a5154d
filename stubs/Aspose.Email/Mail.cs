// Stand-in for Aspose.Email (a paid library, not served here): the mail types QuadeRio calls.
// Reading and writing messages is handed on to MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;

namespace Aspose.Email
{
    public class MailAddress
    {
        public MailAddress(string address)
        {
            if (MailboxAddress.TryParse(address ?? string.Empty, out MailboxAddress parsed))
            {
                Address = parsed.Address;
                DisplayName = parsed.Name ?? string.Empty;
            }
            else
            {
                Address = address ?? string.Empty;
                DisplayName = string.Empty;
            }
        }

        public MailAddress(string address, string displayName)
        {
            Address = address;
            DisplayName = displayName ?? string.Empty;
        }

        public string Address { get; }
        public string DisplayName { get; }

        public static implicit operator MailAddress(string address)
        {
            return new MailAddress(address);
        }

        internal MailboxAddress ToMime()
        {
            return new MailboxAddress(DisplayName, Address);
        }

        public override string ToString()
        {
            return DisplayName.Length > 0 ? DisplayName + " <" + Address + ">" : Address;
        }
    }

    public class MailAddressCollection : List<MailAddress>
    {
        public static implicit operator MailAddressCollection(string addresses)
        {
            MailAddressCollection list = new MailAddressCollection();
            if (InternetAddressList.TryParse(addresses ?? string.Empty, out InternetAddressList parsed))
                list.AddRange(parsed.Mailboxes.Select(m => new MailAddress(m.Address, m.Name)));
            return list;
        }

        public override string ToString()
        {
            return string.Join(", ", this);
        }
    }

    public class Attachment
    {
        public Attachment(string path)
        {
            Name = Path.GetFileName(path);
            Content = File.ReadAllBytes(path);
        }

        internal Attachment(string name, byte[] content)
        {
            Name = name;
            Content = content;
        }

        public string Name { get; }
        internal byte[] Content { get; }
    }

    public class AlternateView
    {
        internal AlternateView(string text, string mediaType)
        {
            Text = text;
            MediaType = mediaType;
        }

        internal string Text { get; }
        internal string MediaType { get; }
    }

    public class SaveOptions
    {
        /// <summary>An Outlook message file (.msg), written through MsgKit.</summary>
        public static SaveOptions DefaultMsgUnicode { get; } = new SaveOptions();
    }

    public class MailMessage
    {
        public MailMessage()
        {
        }

        public string Subject { get; set; } = string.Empty;
        public string Body { get; set; } = string.Empty;
        public string HtmlBody { get; set; } = string.Empty;
        public DateTime Date { get; set; } = DateTime.Now;
        public MailAddress From { get; set; }
        public MailAddressCollection To { get; set; } = new MailAddressCollection();
        public MailAddressCollection CC { get; set; } = new MailAddressCollection();
        public MailAddressCollection Bcc { get; set; } = new MailAddressCollection();
        public List<Attachment> Attachments { get; } = new List<Attachment>();
        internal List<AlternateView> AlternateViews { get; } = new List<AlternateView>();

        public void AddAttachment(Attachment attachment)
        {
            Attachments.Add(attachment);
        }

        public void AddAlternateView(AlternateView view)
        {
            AlternateViews.Add(view);
        }

        public static MailMessage Load(string path)
        {
            using (FileStream stream = File.OpenRead(path))
                return Load(stream);
        }

        public static MailMessage Load(Stream stream)
        {
            // This stub can only read MIME (.eml) content, because it hands the stream to MimeKit.
            // Aspose.Email's MailMessage.Load detects the file format, so Outlook .msg input that
            // it accepts will not parse here.
            return FromMime(MimeMessage.Load(stream));
        }

        internal static MailMessage FromMime(MimeMessage mime)
        {
            MailMessage message = new MailMessage
            {
                Subject = mime.Subject ?? string.Empty,
                Body = mime.TextBody ?? string.Empty,
                HtmlBody = mime.HtmlBody ?? string.Empty,
                Date = mime.Date == DateTimeOffset.MinValue ? DateTime.MinValue : mime.Date.LocalDateTime,
                From = mime.From.Mailboxes.Select(m => new MailAddress(m.Address, m.Name)).FirstOrDefault(),
                To = ToCollection(mime.To),
                CC = ToCollection(mime.Cc),
                Bcc = ToCollection(mime.Bcc),
            };
            foreach (MimeEntity entity in mime.Attachments)
            {
                using (MemoryStream content = new MemoryStream())
                {
                    if (entity is MimePart part)
                        part.Content.DecodeTo(content);
                    else if (entity is MessagePart inner)
                        inner.Message.WriteTo(content);
                    message.Attachments.Add(new Attachment(entity.ContentDisposition?.FileName ?? entity.ContentType.Name ?? "attachment", content.ToArray()));
                }
            }
            foreach (TextPart calendar in mime.BodyParts.OfType<TextPart>().Where(p => !p.IsAttachment && p.ContentType.IsMimeType("text", "calendar")))
                message.AlternateViews.Add(new AlternateView(calendar.Text, "text/calendar"));
            return message;
        }

        private static MailAddressCollection ToCollection(InternetAddressList list)
        {
            MailAddressCollection collection = new MailAddressCollection();
            collection.AddRange(list.Mailboxes.Select(m => new MailAddress(m.Address, m.Name)));
            return collection;
        }

        internal MimeMessage ToMime()
        {
            MimeMessage mime = new MimeMessage();
            if (From != null)
                mime.From.Add(From.ToMime());
            mime.To.AddRange(To.Select(a => a.ToMime()));
            mime.Cc.AddRange(CC.Select(a => a.ToMime()));
            mime.Bcc.AddRange(Bcc.Select(a => a.ToMime()));
            mime.Subject = Subject;
            if (Date != DateTime.MinValue)
                mime.Date = Date;
            BodyBuilder builder = new BodyBuilder { TextBody = Body, HtmlBody = HtmlBody.Length > 0 ? HtmlBody : null };
            foreach (Attachment attachment in Attachments)
                builder.Attachments.Add(attachment.Name, attachment.Content);
            MimeEntity body = builder.ToMessageBody();
            if (AlternateViews.Count > 0)
            {
                Multipart alternative = new Multipart("alternative") { body };
                foreach (AlternateView view in AlternateViews)
                    alternative.Add(new TextPart(view.MediaType.Split('/')[1]) { Text = view.Text });
                body = alternative;
            }
            mime.Body = body;
            return mime;
        }

        public void Save(string path)
        {
            using (FileStream stream = File.Create(path))
                Save(stream);
        }

        public void Save(Stream stream)
        {
            ToMime().WriteTo(stream);
        }

        public void Save(string path, SaveOptions options)
        {
            using (MemoryStream eml = new MemoryStream())
            using (FileStream msg = File.Create(path))
            {
                // The options argument is ignored here: this stub always writes an Outlook .msg
                // file by first building the MIME message and then converting it with MsgKit.
                // Aspose.Email picks the output format from the SaveOptions it is given.
                Save(eml);
                eml.Position = 0;
                MsgKit.Converter.ConvertEmlToMsg(eml, msg);
            }
        }
    }
}
