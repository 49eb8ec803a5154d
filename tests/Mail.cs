/*
 * Builds mail text for the tests' sources. Message returns one message with fixed headers and
 * date: plain text, or, when an attachment name is given, a multipart/mixed body split on boundary
 * "b". Mbox writes the messages to one file, each after a "From " separator line.
 */
using System;
using System.IO;
using System.Text;

namespace QuadeRio.Tests
{
    /// <summary>Mail files as a user would have them.</summary>
    internal static class Mail
    {
        /// <summary>
        /// The default sender is the address CsvWritesARowPerMail expects in the second column of
        /// each row.
        /// </summary>
        public static string Message(string subject, string from = "alice@example.com", string to = "bob@example.com", string attachment = null)
        {
            StringBuilder text = new StringBuilder();
            text.Append("From: " + from + "\nTo: " + to + "\nSubject: " + subject + "\nDate: Tue, 08 Dec 2026 10:00:00 +0000\nMIME-Version: 1.0\n");
            if (attachment == null)
                return text.Append("Content-Type: text/plain\n\nBody of " + subject + "\n").ToString();
            return text.Append("Content-Type: multipart/mixed; boundary=\"b\"\n\n--b\nContent-Type: text/plain\n\nBody of " + subject
                + "\n--b\nContent-Type: text/plain; name=\"" + attachment + "\"\nContent-Disposition: attachment; filename=\"" + attachment
                + "\"\n\nattached text\n--b--\n").ToString();
        }

        /// <summary>Writes an MBOX file of the messages.</summary>
        public static string Mbox(string path, params string[] messages)
        {
            StringBuilder text = new StringBuilder();
            foreach (string message in messages)
                text.Append("From alice@example.com Tue Dec  8 10:00:00 2026\n").Append(message).Append('\n');
            File.WriteAllText(path, text.ToString());
            return path;
        }
    }
}
