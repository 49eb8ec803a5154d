// Stand-in for Aspose.Email (a paid library, not served here): Appointment, read from and written
// to iCalendar text by a small own reader of the fields QuadeRio reads (no iCalendar package
// restores here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Email.Calendar
{
    public class AppointmentLoadOptions
    {
        public bool IgnoreSmtpAddressCheck { get; set; }
    }

    public class Appointment
    {
        internal Appointment(string location, string summary, string description, DateTime startDate, DateTime endDate, string recurrenceRule)
        {
            Location = location;
            Summary = summary;
            Description = description;
            StartDate = startDate;
            EndDate = endDate;
            RecurrenceRule = recurrenceRule;
        }

        public string Location { get; }
        public string Summary { get; }
        public string Description { get; }
        public DateTime StartDate { get; }
        public DateTime EndDate { get; }
        internal string RecurrenceRule { get; }

        public static Appointment Load(string path)
        {
            return Parse(File.ReadAllText(path, Encoding.UTF8));
        }

        public static Appointment Load(string path, AppointmentLoadOptions options)
        {
            // The options argument is ignored in this stub, so this overload loads exactly as the
            // one-argument Load does; Aspose applies the load options while it reads the file.
            return Load(path);
        }

        /// <summary>Reads the first VEVENT; text without one is refused as Aspose refuses it.</summary>
        internal static Appointment Parse(string text)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            bool inEvent = false;
            // Folded lines (CRLF followed by a space or tab) continue the previous line.
            foreach (string line in Regex.Replace(text, @"\r?\n[ \t]", "").Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                if (line.Equals("BEGIN:VEVENT", StringComparison.OrdinalIgnoreCase))
                    inEvent = true;
                else if (line.Equals("END:VEVENT", StringComparison.OrdinalIgnoreCase))
                    break;
                else if (inEvent && line.IndexOf(':') > 0)
                {
                    string name = line.Substring(0, line.IndexOf(':')).Split(';')[0].ToUpperInvariant();
                    if (!fields.ContainsKey(name))
                        fields[name] = line.Substring(line.IndexOf(':') + 1);
                }
            }
            if (!inEvent || !fields.ContainsKey("DTSTART"))
                throw new FormatException("The text holds no calendar event.");
            DateTime start = ParseDate(fields["DTSTART"]);
            DateTime end = fields.TryGetValue("DTEND", out string dtEnd) ? ParseDate(dtEnd) : start;
            return new Appointment(Value(fields, "LOCATION"), Value(fields, "SUMMARY"), Value(fields, "DESCRIPTION"), start, end,
                fields.TryGetValue("RRULE", out string rule) ? rule : null);
        }

        private static string Value(Dictionary<string, string> fields, string name)
        {
            return fields.TryGetValue(name, out string value)
                ? value.Replace("\\n", "\n").Replace("\\N", "\n").Replace("\\,", ",").Replace("\\;", ";").Replace("\\\\", "\\")
                : string.Empty;
        }

        private static DateTime ParseDate(string value)
        {
            string[] formats = { "yyyyMMdd'T'HHmmss'Z'", "yyyyMMdd'T'HHmmss", "yyyyMMdd" };
            DateTime date = DateTime.ParseExact(value.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None);
            return value.Trim().EndsWith("Z") ? DateTime.SpecifyKind(date, DateTimeKind.Utc).ToLocalTime() : date;
        }

        private static string Escape(string value)
        {
            return (value ?? string.Empty).Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }

        private string ToICalendar(string method)
        {
            StringBuilder text = new StringBuilder();
            text.Append("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//QuadeRio stand-in//EN\r\n");
            if (method != null)
                text.Append("METHOD:" + method + "\r\n");
            text.Append("BEGIN:VEVENT\r\n");
            text.Append("DTSTART:" + StartDate.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture) + "\r\n");
            text.Append("DTEND:" + EndDate.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture) + "\r\n");
            text.Append("SUMMARY:" + Escape(Summary) + "\r\n");
            text.Append("DESCRIPTION:" + Escape(Description) + "\r\n");
            text.Append("LOCATION:" + Escape(Location) + "\r\n");
            if (RecurrenceRule != null)
                text.Append("RRULE:" + RecurrenceRule + "\r\n");
            text.Append("END:VEVENT\r\nEND:VCALENDAR\r\n");
            return text.ToString();
        }

        internal void Save(string path)
        {
            File.WriteAllText(path, ToICalendar(null), new UTF8Encoding(false));
        }

        /// <summary>The appointment as a meeting request, the calendar part of a mail.</summary>
        public AlternateView RequestApointment()
        {
            // The request text carries only METHOD:REQUEST and the event fields, with no organizer
            // or attendees, whereas Aspose writes those from the appointment.
            return new AlternateView(ToICalendar("REQUEST"), "text/calendar");
        }
    }
}
