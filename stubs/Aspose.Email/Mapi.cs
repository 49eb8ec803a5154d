// Stand-in for Aspose.Email (a paid library, not served here): the MAPI item types QuadeRio calls.
// A MapiMessage is read from a MailMessage; calendars, tasks and contacts hold what their callers set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Email.Calendar;

namespace Aspose.Email.Mapi
{
    public enum BodyContentType { PlainText, Html }

    public class MapiConversionOptions
    {
        public static MapiConversionOptions UnicodeFormat { get; } = new MapiConversionOptions();
    }

    public interface IMapiMessageItem
    {
    }

    public class MapiAttachment
    {
        internal MapiAttachment(string name, byte[] content)
        {
            LongFileName = name;
            FileName = name;
            Content = content;
        }

        public string FileName { get; }
        public string LongFileName { get; }
        internal byte[] Content { get; }

        public void Save(string path)
        {
            File.WriteAllBytes(path, Content);
        }
    }

    public class MapiMessage : IMapiMessageItem
    {
        internal MailMessage Source { get; private set; }

        public string Subject { get; private set; }
        public string Body { get; private set; }
        public string BodyHtml { get; private set; }
        public BodyContentType BodyType { get; private set; }
        public string SenderEmailAddress { get; private set; }
        public string SenderName { get; private set; }
        public string DisplayTo { get; private set; }
        public string DisplayCc { get; private set; }
        public string DisplayBcc { get; private set; }
        public DateTime DeliveryTime { get; private set; }
        public List<MapiAttachment> Attachments { get; } = new List<MapiAttachment>();

        public static MapiMessage FromMailMessage(MailMessage message)
        {
            return FromMailMessage(message, MapiConversionOptions.UnicodeFormat);
        }

        /// <summary>
        /// The options argument is ignored here, and the result is built only from the
        /// MailMessage's fields. Aspose.Email uses MapiConversionOptions to choose how the message
        /// is converted, for example Unicode or ANSI.
        /// </summary>
        public static MapiMessage FromMailMessage(MailMessage message, MapiConversionOptions options)
        {
            MapiMessage mapi = new MapiMessage
            {
                Source = message,
                Subject = message.Subject,
                Body = message.Body,
                BodyHtml = message.HtmlBody,
                BodyType = message.HtmlBody.Length > 0 ? BodyContentType.Html : BodyContentType.PlainText,
                SenderEmailAddress = message.From?.Address ?? string.Empty,
                SenderName = message.From?.DisplayName ?? string.Empty,
                DisplayTo = Display(message.To),
                DisplayCc = Display(message.CC),
                DisplayBcc = Display(message.Bcc),
                DeliveryTime = message.Date,
            };
            mapi.Attachments.AddRange(message.Attachments.Select(a => new MapiAttachment(a.Name, a.Content)));
            return mapi;
        }

        private static string Display(MailAddressCollection addresses)
        {
            return string.Join("; ", addresses.Select(a => a.DisplayName.Length > 0 ? a.DisplayName : a.Address));
        }

        /// <summary>A message carrying a calendar part is that calendar item; any other stays a message.</summary>
        public IMapiMessageItem ToMapiMessageItem()
        {
            AlternateView calendar = Source.AlternateViews.FirstOrDefault(v => v.MediaType == "text/calendar");
            if (calendar == null)
                return this;
            return new MapiCalendar(Appointment.Parse(calendar.Text));
        }
    }

    public class MapiCalendarRecurrence
    {
        /// <summary>
        /// Here this holds whatever the appointment's RecurrenceRule is, typed as object.
        /// Aspose.Email exposes a MapiCalendarRecurrencePattern instead.
        /// </summary>
        public object RecurrencePattern { get; set; }
    }

    public class MapiCalendar : IMapiMessageItem
    {
        private readonly Appointment appointment;

        internal MapiCalendar(Appointment appointment)
        {
            this.appointment = appointment;
            Subject = appointment.Summary;
            Body = appointment.Description;
            Location = appointment.Location;
            StartDate = appointment.StartDate;
            EndDate = appointment.EndDate;
            Recurrence = new MapiCalendarRecurrence { RecurrencePattern = appointment.RecurrenceRule };
        }

        public string Subject { get; set; }
        public string Body { get; set; }
        public string Location { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IsAllDay { get; set; }
        public MapiCalendarRecurrence Recurrence { get; }

        /// <summary>Writes the item as an iCalendar file.</summary>
        public void Save(string path)
        {
            new Appointment(Location, Subject, Body, StartDate, EndDate, appointment.RecurrenceRule).Save(path);
        }
    }

    public enum MapiTaskStatus { NotStarted, InProgress, Complete, Waiting, Deferred }

    public class MapiTask : IMapiMessageItem
    {
        public MapiTask(string subject, string body, DateTime startDate, DateTime dueDate)
        {
            Subject = subject;
            Body = body;
            StartDate = startDate;
            DueDate = dueDate;
        }

        public string Subject { get; set; }
        public string Body { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime ReminderTime { get; set; }
        public DateTime LastUpdate { get; set; }
        public int PercentComplete { get; set; }
        public MapiTaskStatus Status { get; set; }
    }
}
