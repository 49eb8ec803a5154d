/*
 * Builds the preview of one selected item in the wizard: it loads the item as a task, a calendar
 * entry, a contact card or a mail message, fills the header labels, and writes an HTML view into
 * the browser control. The source is picked by form state: tasksLoaded first, then the folder's
 * extension or folderType. ICS and VCF files may hold several blocks, so one block is cut out,
 * written to a fixed temp file and loaded from there. Each display step sits in its own try block,
 * so a failing label or view leaves the rest of the preview intact. Any exception escaping the
 * outer try ends the method silently.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Calendar;
using Aspose.Email.Mapi;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// fileIndex is used both to pick the file from arrSortedItems or arrTempMsgs and to pick
        /// the block inside a multi-block ICS or VCF file. listIndex picks the list view row whose
        /// sub-items feed the summary tables.
        /// </summary>
        private void ShowItemPreview(int selectedIndex, int fileIndex, int listIndex)
        {
            #region Numeric Handler

            // Outer guard: a failure anywhere, including the unguarded VCF and mail loading below,
            // stops the preview with no message.
            try
            {
                // At most one source is filled per branch. The label and view steps below test
                // which one is set, so these must start as null.
                MailMessage msgFromMailMessage = null;
                MapiMessage msgFromMapi = null;
                MapiCalendar appFromMapi = null;
                MapiTask taskFromMapi = null;
                // Set only when the chosen vCard block holds an "ADR:" line. It later selects the
                // contact-card layout instead of the full mail summary.
                bool isContactMsgCard = false;

                // Checked before the extension tests, so a loaded task list wins even when
                // selectedFolder ends in .ics or .vcf.
                if (tasksLoaded)
                    taskFromMapi = arrTempMsgs[fileIndex];
                else if ((selectedFolder.ToLower().EndsWith(".ics")) || (folderType == 2)) // For ICS files...
                {
                    // readNow is never cleared; the loop ends only through its break statements.
                    bool readNow = true;
                    int counter = 0;

                    try
                    {
                        // The whole file is decoded as UTF-8 and scanned as text for BEGIN/END
                        // markers, not parsed as iCalendar.
                        byte[] fileBytes = File.ReadAllBytes(arrSortedItems[fileIndex]);
                        string fileContent = Encoding.UTF8.GetString(fileBytes);

                        while (readNow)
                        {
                            // Always searches from position 0, because processed text is cut off
                            // the front of fileContent at the end of each pass.
                            int startIndex = fileContent.IndexOf("BEGIN:VCALENDAR", 0);

                            if (startIndex == -1)
                                break;

                            int endIndex = fileContent.IndexOf("END:VCALENDAR", startIndex);

                            // A BEGIN marker with no matching END ends the scan, so a truncated
                            // last block can never be chosen.
                            if (endIndex == -1)
                                break;

                            // The END marker's length is added so the cut block includes its
                            // closing "END:VCALENDAR" line.
                            string singleSectionFile = fileContent.Substring(startIndex, (endIndex - startIndex) + "END:VCALENDAR".Length);
                            // Only text before the END marker is removed, so the remainder still
                            // starts with "END:VCALENDAR" and the next search from 0 finds the
                            // following BEGIN. Example: with three blocks and fileIndex 1, the
                            // first pass skips block 0 and the second pass (counter 1) picks block
                            // 1.
                            fileContent = fileContent.Remove(0, endIndex);

                            if (counter == fileIndex)
                            {
                                string tmpFile = System.IO.Path.GetTempPath();
                                // Always the same temp name. The previous block is deleted first
                                // so a stale file from an earlier preview is never loaded.
                                tmpFile = tmpFile + "\\" + "WTmp.ics";

                                if (File.Exists(tmpFile))
                                    File.Delete(tmpFile);

                                try
                                {
                                    File.WriteAllBytes(tmpFile, Encoding.UTF8.GetBytes(singleSectionFile));

                                    if (File.Exists(tmpFile))
                                    {
                                        // Loads the single block as an appointment, skipping the
                                        // SMTP address check on attendee and organizer fields.
                                        var item = Appointment.Load(tmpFile, new AppointmentLoadOptions { IgnoreSmtpAddressCheck = true });

                                        MailMessage msg = new MailMessage();

                                        // The appointment becomes a request alternate view of a
                                        // blank MailMessage. That message is then converted to
                                        // MAPI so the item comes back as a MapiCalendar.
                                        msg.AddAlternateView(item.RequestApointment());

                                        MapiMessage mapiMessage = MapiMessage.FromMailMessage(msg, MapiConversionOptions.UnicodeFormat);
                                        // The cast assumes the converted message is a calendar
                                        // item. If it is not, the exception is caught below and
                                        // appFromMapi stays null.
                                        appFromMapi = (MapiCalendar)mapiMessage.ToMapiMessageItem();

                                        // Both times at midnight marks the entry all-day. Example:
                                        // start 00:00 and end 00:00 of the next day gives IsAllDay
                                        // true, while 00:00 to 09:30 leaves it unchanged.
                                        if (item.StartDate.TimeOfDay == TimeSpan.Zero && item.EndDate.TimeOfDay == TimeSpan.Zero)
                                            appFromMapi.IsAllDay = true;
                                    }

                                    // Stops scanning after the matching block whether or not it
                                    // loaded; blocks after fileIndex are never read.
                                    break;
                                }
                                catch
                                {
                                    break;
                                }
                            }

                            // counter counts completed blocks, so it is the zero-based position of
                            // the block just skipped plus one.
                            counter++;
                        }
                    }
                    catch
                    {

                    }
                }
                else if ((selectedFolder.ToLower().EndsWith(".vcf")) || (selectedFolder.ToLower().EndsWith(".cmc")) || (selectedFolder.ToLower().EndsWith(".cmn")) || (folderType == 3)) // For VCF files...
                {
                    // Stays without a written file unless a block at position fileIndex is found;
                    // the existence check further down relies on that.
                    string singleSectionFile = string.Empty;

                    byte[] fileBytes = File.ReadAllBytes(arrSortedItems[fileIndex]);
                    string fileContent = Encoding.UTF8.GetString(fileBytes);

                    bool readNow = true;
                    int counter = 0;

                    // Same block scan as the ICS branch, using vCard markers, but with no local
                    // try. Read or write failures here fall through to the outer catch.
                    while (readNow)
                    {
                        int startIndex = fileContent.IndexOf("BEGIN:VCARD", 0);

                        if (startIndex == -1)
                            break;

                        int endIndex = fileContent.IndexOf("END:VCARD", startIndex);

                        if (endIndex == -1)
                            break;

                        string vCardSection = fileContent.Substring(startIndex, (endIndex - startIndex) + "END:VCARD".Length);
                        // Leaves "END:VCARD" at the front of the remaining text, so the next
                        // search for BEGIN skips the block just handled.
                        fileContent = fileContent.Remove(0, endIndex);

                        if (counter == fileIndex)
                        {
                            singleSectionFile = System.IO.Path.GetTempPath();
                            // Fixed temp name, deleted first so only the current block is read
                            // back.
                            singleSectionFile = singleSectionFile + "\\" + "WTmp.vcf";

                            if (File.Exists(singleSectionFile))
                                File.Delete(singleSectionFile);

                            File.WriteAllBytes(singleSectionFile, Encoding.UTF8.GetBytes(vCardSection));

                            break;
                        }

                        counter++;
                    }

                    // When fileIndex is past the last complete block, nothing was written and the
                    // method returns before any label or view is touched.
                    if (!File.Exists(singleSectionFile))
                        return;

                    // Reads back the block just written so it can be tested for an address line.
                    byte[] fileBytes1 = File.ReadAllBytes(singleSectionFile);
                    string fileContent1 = Encoding.UTF8.GetString(fileBytes1);

                    if (fileContent1.IndexOf("ADR:", 0) != -1)
                        isContactMsgCard = true;

                    // The contact is written as EML and read back as a MailMessage. This lets the
                    // contact share the MAPI message path used for ordinary mail files.
                    string outMailFile = Path.GetTempPath() + "\\" + "WOut.eml";

                    if (File.Exists(outMailFile))
                        File.Delete(outMailFile);

                    // Parses the block written to the temp file, not the original multi-block
                    // file.
                    var contact = MapiContact.FromVCard(singleSectionFile);

                    contact.Save(outMailFile, ContactSaveFormat.Eml);

                    msgFromMailMessage = MailMessage.Load(outMailFile);

                    msgFromMapi = MapiMessage.FromMailMessage(msgFromMailMessage, MapiConversionOptions.UnicodeFormat);
                }
                else
                {
                    // Every other extension or folder type is loaded as a mail message. A file
                    // that cannot be parsed makes this throw, and the outer catch ends the
                    // preview.
                    msgFromMailMessage = MailMessage.Load(arrSortedItems[fileIndex]);

                    msgFromMapi = MapiMessage.FromMailMessage(msgFromMailMessage, MapiConversionOptions.UnicodeFormat);
                }

                // update various labels where we have a value for them

                try
                {
                    // The subject comes from whichever source this branch filled. An ICS block
                    // that failed to load leaves the subject label unchanged.
                    if ((selectedFolder.ToLower().EndsWith(".ics")) || (folderType == 2))
                    {
                        if (appFromMapi != null)
                            lblSubject.Text = "Subject: " + appFromMapi.Subject;
                    }
                    else if (taskFromMapi != null)
                    {
                        // Repeats the test of the enclosing else-if, so it is always true here.
                        if (taskFromMapi != null)
                            lblSubject.Text = "Subject: " + taskFromMapi.Subject;
                    }
                    else
                        lblSubject.Text = "Subject: " + msgFromMapi.Subject;
                }
                catch
                {

                }

                try
                {
                    // Recipient, sender and date labels apply only to mail and contact items. For
                    // calendar entries and tasks they keep their earlier text.
                    if ((!selectedFolder.ToLower().EndsWith(".ics")) && (folderType != 2) && (taskFromMapi == null))
                        lblTo.Text = "To: " + msgFromMapi.DisplayTo;
                }
                catch
                {

                }

                try
                {
                    if ((!selectedFolder.ToLower().EndsWith(".ics")) && (folderType != 2) && (taskFromMapi == null))
                        lblFrom.Text = "From: " + msgFromMapi.SenderEmailAddress;
                }
                catch
                {

                }

                try
                {
                    if ((!selectedFolder.ToLower().EndsWith(".ics")) && (folderType != 2) && (taskFromMapi == null))
                        lblCC.Text = "Cc: " + msgFromMapi.DisplayCc;
                }
                catch
                {

                }

                try
                {
                    if ((!selectedFolder.ToLower().EndsWith(".ics")) && (folderType != 2) && (taskFromMapi == null))
                        lblBCC.Text = "BCC: " + msgFromMapi.DisplayBcc;
                }
                catch
                {

                }

                try
                {
                    // The sent label shows the long date and long time in the current culture. For
                    // calendar entries it is overwritten further down from the list row.
                    if ((!selectedFolder.ToLower().EndsWith(".ics")) && (folderType != 2) && (taskFromMapi == null))
                        lblSent.Text = msgFromMapi.DeliveryTime.ToLongDateString() + " " + msgFromMapi.DeliveryTime.ToLongTimeString();
                }
                catch
                {

                }

                try
                {
                    // When the list view has no "Attachments" column, the message body itself is
                    // shown. When the column exists, a summary table built from the list row is
                    // shown instead.
                    bool showAttachTable = true;

                    foreach (ColumnHeader col in lvItems.Columns)
                    {
                        if (col.Text == "Attachments")
                            showAttachTable = false;
                    }

                    // The row must exist at listIndex. An out-of-range index is caught below and
                    // leaves the browser and the sent label unchanged.
                    ListViewItem item = lvItems.Items[listIndex];

                    // Calendar entries are shown only if the ICS block loaded. Otherwise control
                    // moves on to the task and mail branches, where msgFromMapi is still null.
                    if (((selectedFolder.ToLower().EndsWith(".ics")) || (folderType == 2)) && (appFromMapi != null))
                    {
                            // Assumes the row has a third sub-item holding the entry's date text.
                            lblSent.Text = item.SubItems[2].Text;

                            // Subject and body are HTML-encoded; the start and finish dates are
                            // not, because they are DateTime values formatted by ToString.
                            StringBuilder htmlCode = new StringBuilder();

                            htmlCode.Append("<html>");
                                htmlCode.Append("<head>");
                                    htmlCode.Append("<title>Email Viewer</title>");
                                htmlCode.Append("</head>");

                                htmlCode.Append("<body>");
                                htmlCode.Append("<table id='itemView' border='0' cellspacing='0' cellpadding='3' width='100%'>");

                                htmlCode.Append("<tr>");
                                    htmlCode.Append("<td><b>Subject:</b></td>");
                                    htmlCode.Append("<td class='BackgroundColour'>" + WebUtility.HtmlEncode(appFromMapi.Subject) + "</td>");
                                htmlCode.Append("</tr>");

                                htmlCode.Append("<tr>");
                                    htmlCode.Append("<td><b>Body:</b></td>");
                                    htmlCode.Append("<td class='BackgroundColour'>" + WebUtility.HtmlEncode(appFromMapi.Body) + "</td>");
                                htmlCode.Append("</tr>");

                                htmlCode.Append("<tr>");
                                    htmlCode.Append("<td><b>Start:</b></td>");
                                    htmlCode.Append("<td class='BackgroundColour'>" + appFromMapi.StartDate.ToString() + "</td>");
                                htmlCode.Append("</tr>");

                                htmlCode.Append("<tr>");
                                    htmlCode.Append("<td><b>Finish:</b></td>");
                                    htmlCode.Append("<td class='BackgroundColour'>" + appFromMapi.EndDate.ToString() + "</td>");
                                htmlCode.Append("</tr>");

                            // Adds a recurrence row only when the entry carries a pattern. The row
                            // says "Yes" and gives no details of the pattern.
                            if (appFromMapi.Recurrence.RecurrencePattern != null)
                            {
                                htmlCode.Append("<tr>");
                                htmlCode.Append("<td><b>Recurrence:</b></td>");
                                htmlCode.Append("<td class='BackgroundColour'>Yes</td>");
                                htmlCode.Append("</tr>");
                            }

                            htmlCode.Append("</table>");
                                htmlCode.Append("</body>");
                            htmlCode.Append("</html>");

                            // Opens a blank page first so the Document object exists before
                            // OpenNew and Write replace its content. Refresh then redraws the new
                            // page.
                            browserControl.Navigate("about:blank");
                            browserControl.Document.OpenNew(false);
                            browserControl.Document.Write(htmlCode.ToString());
                            browserControl.Refresh();
                    }
                    else if (taskFromMapi != null)
                    {
                        // Task preview: subject, start and due dates, status and description, laid
                        // out in the same table style as the calendar view.
                        StringBuilder htmlCode = new StringBuilder();

                        htmlCode.Append("<html>");
                            htmlCode.Append("<head>");
                                htmlCode.Append("<title>Email Viewer</title>");
                            htmlCode.Append("</head>");

                            htmlCode.Append("<body>");
                            htmlCode.Append("<table id='itemView' border='0' cellspacing='0' cellpadding='3' width='100%'>");

                            htmlCode.Append("<tr>");
                                htmlCode.Append("<td><b>Subject:</b></td>");
                                htmlCode.Append("<td class='BackgroundColour'>" + WebUtility.HtmlEncode(taskFromMapi.Subject) + "</td>");
                            htmlCode.Append("</tr>");

                            htmlCode.Append("<tr>");
                                htmlCode.Append("<td><b>Start:</b></td>");
                                htmlCode.Append("<td class='BackgroundColour'>" + taskFromMapi.StartDate.ToString() + "</td>");
                            htmlCode.Append("</tr>");

                            htmlCode.Append("<tr>");
                                htmlCode.Append("<td><b>Due Date:</b></td>");
                                htmlCode.Append("<td class='BackgroundColour'>" + taskFromMapi.DueDate.ToString() + "</td>");
                            htmlCode.Append("</tr>");

                            // Only the five statuses tested below get text. Any other value leaves
                            // the string empty and the Status row is left out.
                            string taskStatus = string.Empty;

                            if (taskFromMapi.Status == MapiTaskStatus.NotStarted)
                                taskStatus = "Not Started";
                            if (taskFromMapi.Status == MapiTaskStatus.Complete)
                                taskStatus = "Complete";
                            if (taskFromMapi.Status == MapiTaskStatus.InProgress)
                                taskStatus = "In Progress";
                            if (taskFromMapi.Status == MapiTaskStatus.Waiting)
                                taskStatus = "Waiting";
                            if (taskFromMapi.Status == MapiTaskStatus.Deferred)
                                taskStatus = "Deferred";

                            if (taskStatus.Length > 0)
                            {
                                htmlCode.Append("<tr>");
                                htmlCode.Append("<td><b>Status:</b></td>");
                                htmlCode.Append("<td class='BackgroundColour'>" + taskStatus + "</td>");
                                htmlCode.Append("</tr>");
                            }

                            // The description row appears only when a body is present, and its
                            // text is HTML-encoded before it is inserted.
                            if (taskFromMapi.Body != null)
                            {
                                htmlCode.Append("<tr>");
                                htmlCode.Append("<td><b>Description:</b></td>");
                                htmlCode.Append("<td class='BackgroundColour'>" + WebUtility.HtmlEncode(taskFromMapi.Body.ToString()) + "</td>");
                                htmlCode.Append("</tr>");
                            }

                            htmlCode.Append("</table>");
                            htmlCode.Append("</body>");
                        htmlCode.Append("</html>");

                        browserControl.Navigate("about:blank");
                        browserControl.Document.OpenNew(false);
                        browserControl.Document.Write(htmlCode.ToString());
                        browserControl.Refresh();
                    }
                    else
                    {
                        // Mail without an Attachments column shows the real body. Script errors
                        // are suppressed so faulty HTML mail does not raise dialogs.
                        if (showAttachTable == true)
                        {
                            browserControl.ScriptErrorsSuppressed = true;

                            try
                            {
                                // Plain-text bodies are encoded so their characters are not read
                                // as markup. HTML bodies are assigned unchanged.
                                if (msgFromMapi.BodyType == BodyContentType.PlainText)
                                    browserControl.DocumentText = WebUtility.HtmlEncode(msgFromMapi.Body);
                                else
                                    browserControl.DocumentText = msgFromMapi.BodyHtml;
                            }
                            catch
                            {

                            }
                        }
                        else if (isContactMsgCard == true)
                        {
                            // Contact cards with an address show only the From and To cells taken
                            // from the list row.
                            StringBuilder htmlCode = new StringBuilder();

                            htmlCode.Append("<html>");
                                htmlCode.Append("<head>");
                                    htmlCode.Append("<title>Email Viewer</title>");
                                htmlCode.Append("</head>");

                                htmlCode.Append("<body>");
                                htmlCode.Append("<table id='itemView' border='0' cellspacing='0' cellpadding='3' width='100%'>");

                                htmlCode.Append("<tr>");
                                    htmlCode.Append("<td><b>From:</b></td>");
                                    htmlCode.Append("<td class='BackgroundColour'>" + WebUtility.HtmlEncode(item.SubItems[2].Text) + "</td>");
                                htmlCode.Append("</tr>");

                                // Angle brackets in the row text are turned into double quotes
                                // before encoding, so a value such as Name <addr> displays as Name
                                // "addr".
                                string contactDetails = item.SubItems[3].Text;
                                contactDetails = contactDetails.Replace('<', '"');
                                contactDetails = contactDetails.Replace('>', '"');

                                htmlCode.Append("<tr>");
                                    htmlCode.Append("<td><b>To:</b></td>");
                                    htmlCode.Append("<td class='BackgroundColour'>" + WebUtility.HtmlEncode(contactDetails) + "</td>");
                                htmlCode.Append("</tr>");

                            browserControl.Navigate("about:blank");
                            browserControl.Document.OpenNew(false);
                            browserControl.Document.Write(htmlCode.ToString());
                            browserControl.Refresh();
                        }
                        else
                        {
                            // Full summary built from list row sub-items 2 to 12. The row must
                            // have at least 13 sub-items, or the indexing throws, the catch below
                            // swallows it, and the browser keeps its earlier page.
                            StringBuilder htmlCode = new StringBuilder();

                            htmlCode.Append("<html>");
                            htmlCode.Append("<head>");
                            htmlCode.Append("<title>Email Viewer</title>");
                            htmlCode.Append("</head>");

                            htmlCode.Append("<body>");
                            htmlCode.Append("<table id='itemView' border='0' cellspacing='0' cellpadding='3' width='100%'>");

                            htmlCode.Append("<tr>");
                            htmlCode.Append("<td><b>From:</b></td>");
                            // Each cell is HTML-encoded because the sub-item texts come from
                            // message headers and file data.
                            htmlCode.Append("<td class='BackgroundColour'>" + WebUtility.HtmlEncode(item.SubItems[2].Text) + "</td>");
                            htmlCode.Append("</tr>");

                            htmlCode.Append("<tr>");
                            htmlCode.Append("<td><b>To:</b></td>");
                            htmlCode.Append("<td class='BackgroundColour'>" + WebUtility.HtmlEncode(item.SubItems[3].Text) + "</td>");
                            htmlCode.Append("</tr>");

                            htmlCode.Append("<tr>");
                            htmlCode.Append("<td><b>Subject:</b></td>");
                            htmlCode.Append("<td class='BackgroundColour'>" + WebUtility.HtmlEncode(item.SubItems[4].Text) + "</td>");
                            htmlCode.Append("</tr>");

                            htmlCode.Append("<tr>");
                            htmlCode.Append("<td><b>Sent:</b></td>");
                            htmlCode.Append("<td class='BackgroundColour'>" + WebUtility.HtmlEncode(item.SubItems[5].Text) + "</td>");
                            htmlCode.Append("</tr>");

                            htmlCode.Append("<tr>");
                            htmlCode.Append("<td><b>Received:</b></td>");
                            htmlCode.Append("<td class='BackgroundColour'>" + WebUtility.HtmlEncode(item.SubItems[6].Text) + "</td>");
                            htmlCode.Append("</tr>");

                            htmlCode.Append("<tr>");
                            htmlCode.Append("<td><b>Cc:</b></td>");
                            htmlCode.Append("<td class='BackgroundColour'>" + WebUtility.HtmlEncode(item.SubItems[7].Text) + "</td>");
                            htmlCode.Append("</tr>");

                            htmlCode.Append("<tr>");
                            htmlCode.Append("<td><b>Attachments:</b></td>");
                            htmlCode.Append("<td class='BackgroundColour'>" + WebUtility.HtmlEncode(item.SubItems[8].Text) + "</td>");
                            htmlCode.Append("</tr>");

                            htmlCode.Append("<tr>");
                            htmlCode.Append("<td><b>Email Size:</b></td>");
                            htmlCode.Append("<td class='BackgroundColour'>" + WebUtility.HtmlEncode(item.SubItems[9].Text) + "</td>");
                            htmlCode.Append("</tr>");

                            htmlCode.Append("<tr>");
                            htmlCode.Append("<td><b>Email Status:</b></td>");
                            htmlCode.Append("<td class='BackgroundColour'>" + WebUtility.HtmlEncode(item.SubItems[10].Text) + "</td>");
                            htmlCode.Append("</tr>");

                            htmlCode.Append("<tr>");
                            htmlCode.Append("<td><b>Custom Name:</b></td>");
                            htmlCode.Append("<td class='BackgroundColour'>" + WebUtility.HtmlEncode(item.SubItems[11].Text) + "</td>");
                            htmlCode.Append("</tr>");

                            htmlCode.Append("<tr>");
                            htmlCode.Append("<td><b>Original Folder:</b></td>");
                            htmlCode.Append("<td class='BackgroundColour'>" + WebUtility.HtmlEncode(item.SubItems[12].Text) + "</td>");
                            htmlCode.Append("</tr>");

                                htmlCode.Append("</table>");
                                htmlCode.Append("</body>");
                            htmlCode.Append("</html>");

                            // Same blank-page, open, write and refresh sequence as the other table
                            // views.
                            browserControl.Navigate("about:blank");
                            browserControl.Document.OpenNew(false);
                            browserControl.Document.Write(htmlCode.ToString());
                            browserControl.Refresh();
                        }
                    }
                }
                catch
                {
                }

                // Attachments are listed only for mail and contact items, passing the converted
                // MAPI message. The call runs after the view, whichever layout was used.
                try
                {
                    // If the ICS and task branches were both skipped and msgFromMapi is null, this
                    // call gets null; any resulting exception is swallowed here.
                    if ((!selectedFolder.ToLower().EndsWith(".ics")) && (folderType != 2) && (taskFromMapi == null))
                        ShowAttachments(msgFromMapi);
                }
                catch
                {

                }
            }
            catch
            {
            }

            #endregion Numeric Handler
        }
    }
}
