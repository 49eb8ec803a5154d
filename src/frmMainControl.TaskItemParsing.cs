/*
 * Reads exported item files as UTF-8 text and pulls task fields out of them by splitting on tag
 * names, "=" and commas. getTaskItemFOrMigration writes what it finds into its ref parameters. For
 * one item kind it also builds an Aspose MapiTask and appends it to the form's mapiTaskCollection
 * field. getTaskDOMFileData reads an integer id, a subject and one more value from a second
 * layout. Two helpers append lines to log files under strInstallationPath, and allDatesOK checks a
 * MapiCalendar's dates against the range picked on the form. Every method ends failures in empty
 * catch blocks, so a failure shows up only as a 0 return, unchanged ref values or a task that is
 * never added.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using Domino;
using System.Windows.Forms;
using System.Collections.Generic;
using Aspose.Email.Mapi;
using System.Text;

namespace QuadeRio
{
    public partial class frmMainControl : Form
    {
        /// <summary>
        /// The item kind is the text after the first "1=" that follows the first "ITEM TASK", up to
        /// the next comma. Kind "20" only fills the ref parameters and returns 8. Kind "15" reads
        /// more fields, adds one MapiTask to mapiTaskCollection and returns 15. A missing file, any
        /// other kind or an exception returns 0. Ref parameters written before an exception keep
        /// their new values.
        /// </summary>
        int getTaskItemFOrMigration(string eml_path, ref string subject, ref string sDtStart, ref string sDtEnd)

        {
            try
            {
                if (System.IO.File.Exists(eml_path))
                {
                    // The whole file is decoded as UTF-8 in one go. The searches below run on this
                    // single string, so the first match anywhere in the file wins.
                    byte[] data = File.ReadAllBytes(eml_path);
                    string theMIMEText = Encoding.UTF8.GetString(data);

                    // When "ITEM TASK" is absent, Split returns a one-element array, so the Length
                    // check still passes. Reading index 1 then throws, and the outer catch returns
                    // 0.
                    string[] strArrayBody4 = System.Text.RegularExpressions.Regex.Split(theMIMEText, "ITEM TASK");
                    if (strArrayBody4.Length > 0)
                    {
                        string strItem = strArrayBody4[1];


                        // Regex.Split treats "1=" as a pattern, but these characters have no
                        // special meaning, so it matches the literal text. Index 1 is the text
                        // after its first occurrence.
                        strArrayBody4 = System.Text.RegularExpressions.Regex.Split(strItem, "1=");


                        if (strArrayBody4.Length > 1)
                        {
                            string strparType = strArrayBody4[1];


                            // Piece 0 of the comma split is the kind code. For example, "15,rest"
                            // yields "15", and only an exact "20" or "15" is accepted.
                            strArrayBody4 = System.Text.RegularExpressions.Regex.Split(strparType, ",");

                            if (strArrayBody4.Length > 0)
                            {
                                if (strArrayBody4[0] == "20")
                                {
                                    string tagName = string.Empty;

                                    // Each of the three passes looks up one tag and writes its
                                    // value to one ref parameter: START_DATE goes to subject,
                                    // END_DATE to sDtStart and DUEBY to sDtEnd. A tag that is not
                                    // found leaves its parameter as the caller passed it.
                                    for(int i=0;i<3;i++)
                                    {
                                        if(i==0)
                                        {
                                            tagName = "START_DATE";
                                        }
                                        else if(i==1)
                                        {
                                            tagName = "END_DATE";
                                        }
                                        else if (i == 2)
                                        {
                                            tagName = "DUEBY";
                                        }

                                        // This search runs on the whole text, not on the part
                                        // after "ITEM TASK". A tag that appears earlier in the
                                        // file is therefore the one read.
                                        strArrayBody4 = System.Text.RegularExpressions.Regex.Split(theMIMEText, tagName);


                                        if (strArrayBody4.Length > 1)
                                        {
                                            strItem = strArrayBody4[1];


                                            // The value is the text between the first "=" after
                                            // the tag and the next comma. For example,
                                            // END_DATE="abc",x gives "abc" with its quotes, which
                                            // are removed just below.
                                            strArrayBody4 = System.Text.RegularExpressions.Regex.Split(strItem, "=");


                                            if (strArrayBody4.Length > 1)
                                            {
                                                string strVal = strArrayBody4[1];


                                                strArrayBody4 = System.Text.RegularExpressions.Regex.Split(strVal, ",");

                                                if (strArrayBody4.Length > 0)
                                                {
                                                    string strFinal = strArrayBody4[0];

                                                    // Quotes are removed only when they sit at both
                                                    // ends, so a value quoted on one side is kept as is.
                                                    // An empty value makes strFinal[0] throw, and the
                                                    // outer catch returns 0.
                                                    if (strFinal[0] == '"')
                                                    {
                                                        if (strFinal[strFinal.Length - 1] == '"')
                                                        {
                                                            strFinal = strFinal.Remove(0, 1);
                                                            strFinal = strFinal.Remove(strFinal.Length - 1, 1);
                                                        }
                                                    }

                                                    if (i == 0)
                                                    {
                                                        subject = strFinal;
                                                    }
                                                    else if (i == 1)
                                                    {
                                                        sDtStart = strFinal;
                                                    }
                                                    else if (i == 2)
                                                    {
                                                        sDtEnd = strFinal;
                                                    }

                                                }
                                            }
                                        }

                                    }
                                    // This return does not depend on how many of the three tags
                                    // were found.
                                    return 8;
                                }
                                else if (strArrayBody4[0] == "15")
                                {
                                    // taskCompoDtTime holds the STATUS value, which is read
                                    // further down as a count of seconds from the Unix epoch for
                                    // LastUpdate.
                                    string taskCompoDtTime = string.Empty;
                                    int i = 0;
                                    string tagName = string.Empty;
                                    string strFinal = string.Empty;

                                    // This uses the same tag, "=" and comma extraction as the kind
                                    // "20" branch. Pass 0 writes the START_DATE value to subject,
                                    // and pass 1 keeps the STATUS value locally.
                                    for (i = 0; i < 2; i++)
                                    {
                                        if (i == 0)
                                        {
                                            tagName = "START_DATE";
                                        }
                                        else if (i == 1)
                                        {
                                            tagName = "STATUS";
                                        }


                                        strArrayBody4 = System.Text.RegularExpressions.Regex.Split(theMIMEText, tagName);


                                        if (strArrayBody4.Length > 1)
                                        {
                                            strItem = strArrayBody4[1];


                                            strArrayBody4 = System.Text.RegularExpressions.Regex.Split(strItem, "=");


                                            if (strArrayBody4.Length > 1)
                                            {
                                                string strVal = strArrayBody4[1];


                                                strArrayBody4 = System.Text.RegularExpressions.Regex.Split(strVal, ",");

                                                if (strArrayBody4.Length > 0)
                                                {
                                                    strFinal = strArrayBody4[0];

                                                    if (strFinal[0] == '"')
                                                    {
                                                        if (strFinal[strFinal.Length - 1] == '"')
                                                        {
                                                            strFinal = strFinal.Remove(0, 1);
                                                            strFinal = strFinal.Remove(strFinal.Length - 1, 1);
                                                        }
                                                    }

                                                    if (i == 0)
                                                    {
                                                        subject = strFinal;
                                                    }
                                                    else if (i == 1)
                                                    {
                                                        taskCompoDtTime = strFinal;
                                                    }
                                                }
                                            }
                                        }

                                    }//for i loop


                                    // The 8 characters are read starting 16 characters after the
                                    // label's start, which is 8 past the end of "DtStart:". A
                                    // match too close to the end of the text throws, and the outer
                                    // catch returns 0.
                                    int y = theMIMEText.IndexOf("DtStart:", 0);
                                    if (y != -1)
                                    {
                                        sDtStart = theMIMEText.Substring((y + 16), 8);
                                    }
                                    // The same offset of 16 is used with the six-character
                                    // "DtEND:" label, so reading starts 10 characters past its
                                    // end. A match overwrites the caller's sDtEnd.
                                    y = theMIMEText.IndexOf("DtEND:", 0);
                                    if (y != -1)
                                    {
                                        sDtEnd = theMIMEText.Substring((y + 16), 8);
                                    }


                                    // Without "TEMPLATE=FALSE" the else branch builds the task
                                    // from sDtStart and sDtEnd alone. With it, the text after the
                                    // first occurrence is scanned field by field.
                                    strArrayBody4 = System.Text.RegularExpressions.Regex.Split(theMIMEText, "TEMPLATE=FALSE");
                                    if (strArrayBody4.Length > 1)
                                    {
                                        // Each is-flag makes its field a first-match-wins field:
                                        // once set, later pieces with the same tag are ignored.
                                        bool isDtStart = false;
                                        bool isDtEnd = false;
                                        bool isdtreminder = false;
                                        bool isstatus = false;
                                        bool isdtDone = false;
                                        bool isCompo = false;
                                        bool partageValFound = false;
                                        bool isSubject = false;
                                        string taskBody = string.Empty;
                                        string sDtDuTimeOut = string.Empty;
                                        string sDtEndOut = string.Empty;
                                        string taskReminderDtTime = string.Empty;
                                        string statusType = string.Empty;
                                        string sDone = string.Empty;
                                        string taskCompletedPercentage = string.Empty;
                                        string dtDoneOut = string.Empty;
                                        string sSubject = string.Empty;

                                        strItem = strArrayBody4[1];


                                        // Splitting on every "=" leaves each tag such as "Body$"
                                        // followed by digits at the start of a piece. The value is
                                        // at the start of the next piece, or the one after that.
                                        strArrayBody4 = System.Text.RegularExpressions.Regex.Split(strItem, "=");

                                        // The try around each piece means a short piece, or a j +
                                        // 1 or j + 2 past the end of the array, skips only that
                                        // piece.
                                        for (int j = 1; j < strArrayBody4.Length; j++)
                                        {
                                            try
                                            {
                                                bool isPartageValFound = false;
                                                bool isDoneValFound = false;
                                                bool isCompoValFound = false;
                                                // Digits at offsets 1, 2 and 6 of the piece set
                                                // three flags. TextVal$ and DtStart$ need the first
                                                // flag, Compl$, DtEnd$ and TaskCompletedDate$ the
                                                // second, and TaskStatus$ the third. A piece shorter
                                                // than 2 characters throws here and is skipped
                                                // entirely.
                                                string strTestString = strArrayBody4[j].Substring(1, 1);
                                                int nTestNum;
                                                if (int.TryParse(strTestString.Trim(), out nTestNum))
                                                    isPartageValFound = true;

                                                try
                                                {
                                                    // A piece of exactly 2 characters passes this check,
                                                    // but Substring(2, 1) then throws. The inner catch
                                                    // absorbs it, leaving isDoneValFound false.
                                                    if (strArrayBody4[j].Length >= 2)
                                                    {
                                                        strTestString = strArrayBody4[j].Substring(2, 1);
                                                        if (int.TryParse(strTestString.Trim(), out nTestNum))
                                                            isDoneValFound = true;
                                                    }
                                                }
                                                catch { }
                                                try
                                                {
                                                    if (strArrayBody4[j].Length >= 6)
                                                    {
                                                        strTestString = strArrayBody4[j].Substring(6, 1);
                                                        if (int.TryParse(strTestString.Trim(), out nTestNum))
                                                            isCompoValFound = true;
                                                    }
                                                }
                                                catch { }


                                                 // Body$ pieces need no digit flag. partageValFound
                                                 // makes only the first Body$ piece whose body is
                                                 // extracted count.
                                                 if (strArrayBody4[j].IndexOf("Body$",0) == 0)
                                                {
                                                    if (strArrayBody4[j].IndexOf("Init$", 0) != 0)
                                                    {
                                                        if (partageValFound == false)
                                                        {
                                                            try
                                                            {
                                                                // The digits after "Body$" are the declared body
                                                                // length. If TryParse fails, bodyLength stays 0, and
                                                                // with it the body comes out empty.
                                                                tagName = strArrayBody4[j].Replace("Body$", "");
                                                                int bodyLength = 0;
                                                                int.TryParse(tagName, out bodyLength);

                                                                // The body is located in the unsplit strItem, so any
                                                                // "=" inside it survives. It starts right after the
                                                                // first occurrence of this tag text followed by a
                                                                // quote and a comma.
                                                                string compareItemVal = strArrayBody4[j];
                                                                compareItemVal += "\",";

                                                                int lIndex = strItem.IndexOf(compareItemVal, 0);
                                                                if (lIndex != -1)
                                                                {
                                                                    // Up to 100 characters beyond the declared length
                                                                    // are read as slack, because the replacements below
                                                                    // shrink escapes. "=\r\n" and "&#13;\r\n" each
                                                                    // become a line break. The result is then cut back
                                                                    // to bodyLength; for example, a declared length of
                                                                    // 40 reads up to 140 characters and keeps 40.
                                                                    if ((lIndex + compareItemVal.Length + bodyLength + 100) <= strItem.Length)
                                                                        taskBody = strItem.Substring(lIndex + compareItemVal.Length, bodyLength + 100);
                                                                    else
                                                                        taskBody = strItem.Substring(lIndex + compareItemVal.Length, bodyLength);

                                                                    taskBody = taskBody.Replace("=\r\n", Environment.NewLine);
                                                                    taskBody = taskBody.Replace("&#13;\r\n", Environment.NewLine);
                                                                    // A backslash-escaped quote becomes a plain quote.
                                                                    // This is done after the line-break replacements and
                                                                    // before the cut to bodyLength.
                                                                    taskBody = taskBody.Replace("\\\"", "\"");
                                                                    if (taskBody.Length > bodyLength)
                                                                        taskBody = taskBody.Substring(0, bodyLength);
                                                                    partageValFound = true;
                                                                }

                                                            }
                                                            catch { }

                                                                // This fallback runs when the lookup in strItem
                                                                // found nothing or threw. It rebuilds the body from
                                                                // the "=" pieces instead.
                                                                if (taskBody.Length <= 0)
                                                                {
                                                                    tagName = strArrayBody4[j].Replace("Body$", "");
                                                                    int bodyLength = 0;
                                                                    int.TryParse(tagName, out bodyLength);


                                                                    // When the next piece is longer than the declared
                                                                    // length, its first bodyLength characters are the
                                                                    // body. For example, a length of 5 and a piece
                                                                    // "hello,more" give "hello".
                                                                    if (bodyLength < strArrayBody4[j + 1].Length)
                                                                    {
                                                                        taskBody = strArrayBody4[j + 1].Substring(0, bodyLength);
                                                                        partageValFound = true;
                                                                    }
                                                                    else
                                                                    {
                                                                        //Final find 
                                                                        int n = j + 1;
                                                                        // Otherwise pieces from j + 1 onward are appended
                                                                        // until the length is reached. The "=" signs removed
                                                                        // by the split are not put back. Running past the
                                                                        // last piece throws, and whatever was appended so
                                                                        // far stays in taskBody.
                                                                        while (taskBody.Length < bodyLength)
                                                                            taskBody += strArrayBody4[n++];

                                                                        if (taskBody.Length > bodyLength)
                                                                            taskBody = taskBody.Substring(0, bodyLength);

                                                                        partageValFound = true;
                                                                    }

                                                                    // There is no "=\r\n" replacement here, because the
                                                                    // split already removed every "=".
                                                                    taskBody = taskBody.Replace("&#13;\r\n", Environment.NewLine);
                                                                    taskBody = taskBody.Replace("\\\"", "\"");

                                                                }
                                                        }
                                                    }
                                                }
                                                else if (strArrayBody4[j].IndexOf("RemindTime$", 0) == 0)
                                                {
                                                    // The RemindTime$ value is kept only when the next
                                                    // piece is longer than the declared length. It is
                                                    // later converted with Convert.ToInt16 into
                                                    // PercentComplete, not into a reminder.
                                                    if (isdtreminder == false)
                                                    {
                                                        tagName = strArrayBody4[j].Replace("RemindTime$", "");
                                                        int bodyLength = 0;
                                                        int.TryParse(tagName, out bodyLength);

                                                        if (bodyLength < strArrayBody4[j + 1].Length)
                                                        {
                                                            taskReminderDtTime = strArrayBody4[j + 1].Substring(0, bodyLength);
                                                            isdtreminder = true;
                                                        }
                                                    }
                                                }
                                                else if (strArrayBody4[j].IndexOf("Compl$", 0) == 0)
                                                {
                                                    if (isDoneValFound != false && isCompo == false)
                                                    {
                                                        tagName = strArrayBody4[j].Replace("Compl$", "");
                                                        int bodyLength = 0;
                                                        int.TryParse(tagName, out bodyLength);

                                                        // The declared length only decides which piece to
                                                        // read: j + 1 when that piece is longer than the
                                                        // length, otherwise j + 2. Either way the first 8
                                                        // characters become the fallback start date.
                                                        if (bodyLength < strArrayBody4[j + 1].Length)
                                                        {
                                                            sDtDuTimeOut = strArrayBody4[j + 1].Substring(0, 8);
                                                            isCompo = true;
                                                        }
                                                        else
                                                        {
                                                            sDtDuTimeOut = strArrayBody4[j + 2].Substring(0, 8);
                                                            isCompo = true;
                                                        }
                                                    }
                                                }
                                                else if (strArrayBody4[j].IndexOf("DtEnd$", 0) == 0)
                                                {
                                                    if (isDoneValFound != false && isDtEnd == false)
                                                    {
                                                        tagName = strArrayBody4[j].Replace("DtEnd$", "");
                                                        int bodyLength = 0;
                                                        int.TryParse(tagName, out bodyLength);

                                                        // This takes the same choice between j + 1 and j + 2
                                                        // as Compl$. The 8 characters become the fallback
                                                        // end date used when sDtEnd is empty.
                                                        if (bodyLength < strArrayBody4[j + 1].Length)
                                                        {
                                                            sDtEndOut = strArrayBody4[j + 1].Substring(0, 8);
                                                            isDtEnd = true;
                                                        }
                                                        else
                                                        {
                                                            sDtEndOut = strArrayBody4[j + 2].Substring(0, 8);
                                                            isDtEnd = true;
                                                        }
                                                    }
                                                }
                                                else if (strArrayBody4[j].IndexOf("TaskCompletedDate$", 0) == 0)
                                                {
                                                    if (isDoneValFound != false && isdtDone == false)
                                                    {
                                                        tagName = strArrayBody4[j].Replace("TaskCompletedDate$", "");
                                                        int bodyLength = 0;
                                                        int.TryParse(tagName, out bodyLength);

                                                        if (bodyLength < strArrayBody4[j + 1].Length)
                                                        {
                                                            // The first 8 characters are the date part, and the
                                                            // 4 characters at offset 9 are kept separately. The
                                                            // character at offset 8 is skipped.
                                                            sDone = strArrayBody4[j + 1].Substring(0, 8);
                                                            taskCompletedPercentage = strArrayBody4[j + 1].Substring(9, 4);

                                                            taskCompletedPercentage += "\",";
                                                            isdtDone = true;
                                                        }
                                                        else
                                                        {
                                                            sDone = strArrayBody4[j + 2].Substring(0, 8);
                                                            taskCompletedPercentage = strArrayBody4[j + 2].Substring(9, 4);

                                                            taskCompletedPercentage += "\",";
                                                            isdtDone = true;
                                                        }

                                                        // The rebuilt text puts the 4 kept characters at
                                                        // offset 11, right after "=\r\n". The parsing
                                                        // further down reads hour and minute from offsets 11
                                                        // and 13.
                                                        dtDoneOut = sDone + "=\r\n" + taskCompletedPercentage;
                                                    }
                                                }
                                                else if (strArrayBody4[j].IndexOf("DtStart$", 0) == 0)
                                                {
                                                    // DtStart$ needs the offset-1 digit flag. After the
                                                    // first match, isDtStart stops every later DtStart$
                                                    // piece from being read.
                                                    if (isPartageValFound != false)
                                                    {
                                                        if (isDtStart == false)
                                                        {
                                                            tagName = strArrayBody4[j].Replace("DtStart$", "");
                                                            int bodyLength = 0;
                                                            int.TryParse(tagName, out bodyLength);


                                                            if (bodyLength < strArrayBody4[j + 1].Length)
                                                            {
                                                                //Not using for now
                                                                string previousDate = strArrayBody4[j + 1].Substring(0, bodyLength);
                                                                isDtStart = true;
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (strArrayBody4[j].IndexOf("TaskStatus$", 0) == 0)
                                                {
                                                    // The TaskStatus$ value is the text compared with
                                                    // the status names in the switch below.
                                                    if (isCompoValFound != false && isstatus == false)
                                                    {
                                                        tagName = strArrayBody4[j].Replace("TaskStatus$", "");
                                                        int bodyLength = 0;
                                                        int.TryParse(tagName, out bodyLength);

                                                        if (bodyLength < strArrayBody4[j + 1].Length)
                                                        {
                                                            statusType = strArrayBody4[j + 1].Substring(0, bodyLength);
                                                            isstatus = true;
                                                        }
                                                    }
                                                }
                                                else if (strArrayBody4[j].IndexOf("TextVal$", 0) == 0)
                                                {
                                                    // The TextVal$ value becomes the subject only when
                                                    // the subject parameter is still empty after the
                                                    // START_DATE pass.
                                                    if (isPartageValFound != false && isSubject == false)
                                                    {
                                                        tagName = strArrayBody4[j].Replace("TextVal$", "");
                                                        int bodyLength = 0;
                                                        int.TryParse(tagName, out bodyLength);

                                                        if (bodyLength < strArrayBody4[j + 1].Length)
                                                        {
                                                            sSubject = strArrayBody4[j + 1].Substring(0, bodyLength);
                                                            isSubject = true;
                                                        }
                                                    }
                                                }
                                            }
                                            catch { }
                                        }

                                        // Precedence is fixed here. A subject, start or end
                                        // already in the ref parameters, from the tag passes, the
                                        // DtStart:/DtEND: labels or the caller, always beats the
                                        // values from this scan.
                                        string _Subject = subject;
                                        if (_Subject.Length == 0)
                                        {
                                            if (sSubject.Length > 0)
                                                _Subject = sSubject;
                                        }
                                        string StartDtString = sDtStart;
                                        string EndDtString = sDtEnd;
                                        if (sDtStart.Length == 0)
                                        {
                                            if (sDtDuTimeOut.Length > 0)
                                                StartDtString = sDtDuTimeOut;
                                        }
                                        if (sDtEnd.Length == 0)
                                        {
                                            if (sDtEndOut.Length > 0)
                                                EndDtString = sDtEndOut;
                                        }

                                        // Both dates are read as yyyyMMdd, and the first 8
                                        // characters become "yyyy-MM-dd 00:00:00". If either
                                        // string is shorter than 8, this throws, the outer catch
                                        // returns 0 and no task is added.
                                        string sYearVal = StartDtString.Substring(0, 4);
                                        sYearVal += "-";
                                        sYearVal += StartDtString.Substring(4, 2);
                                        sYearVal += "-";
                                        sYearVal += StartDtString.Substring(6, 2);
                                        sYearVal += " 00:00:00";

                                        string eYearVal = EndDtString.Substring(0, 4);
                                        eYearVal += "-";
                                        eYearVal += EndDtString.Substring(4, 2);
                                        eYearVal += "-";
                                        eYearVal += EndDtString.Substring(6, 2);
                                        eYearVal += " 00:00:00";

                                        string strDtTime = string.Empty;

                                        // This runs only if a TaskCompletedDate$ piece was found
                                        // and parsed.
                                        try
                                        {
                                            if (isdtDone != false)
                                            {
                                                // Offsets 0-3, 4-5 and 6-7 give year, month and day;
                                                // offsets 11 and 13, after the "=\r\n", give hour and
                                                // minute. The layout holds no seconds. If the text is
                                                // too short, the empty catch leaves strDtTime empty,
                                                // and ReminderTime is then not set.
                                                strDtTime = dtDoneOut.Substring(0, 4);
                                                strDtTime += "-";
                                                strDtTime += dtDoneOut.Substring(4, 2);
                                                strDtTime += "-";
                                                strDtTime += dtDoneOut.Substring(6, 2);
                                                strDtTime += " ";
                                                strDtTime += dtDoneOut.Substring(11, 2);
                                                strDtTime += ":";
                                                strDtTime += dtDoneOut.Substring(13, 2);
                                                strDtTime += ":";
                                                strDtTime += "00";
                                            }
                                        }
                                        catch { }

                                        // Convert.ToDateTime parses with the current culture. Text
                                        // that is not a valid date throws to the outer catch,
                                        // which returns 0 with no task added.
                                        DateTime StartDt = Convert.ToDateTime(sYearVal);
                                        DateTime EndDt = Convert.ToDateTime(eYearVal);

                                        MapiTask taskItem = null;
                                        try
                                        {
                                            // Both dates are shifted by the local UTC offset as of
                                            // now, not as of the task's date. At UTC+02:00,
                                            // midnight becomes 02:00 on the same day; at
                                            // UTC-05:00, it becomes 19:00 on the day before.
                                            TimeZone localZone = TimeZone.CurrentTimeZone;
                                            TimeSpan diffTimeSpan = localZone.GetUtcOffset(DateTime.Now);

                                            DateTime localDtStartTime = StartDt.Add(diffTimeSpan);
                                            DateTime localDtEndTime = EndDt.Add(diffTimeSpan);

                                            // The body argument is empty here; the body is set
                                            // below only when one was extracted. If this
                                            // constructor throws, taskItem stays null and the
                                            // assignments below throw.
                                            taskItem = new MapiTask(_Subject, string.Empty, localDtStartTime, localDtEndTime);
                                        }
                                        catch { }


                                        if (strDtTime.Length > 0)
                                        {


                                            try
                                            {
                                                // The reminder comes from the TaskCompletedDate$
                                                // text assembled above. Unlike the start and end
                                                // dates, it gets no UTC offset.
                                                DateTime TaskReminderDateTime = Convert.ToDateTime(strDtTime);

                                                taskItem.ReminderTime = TaskReminderDateTime;
                                            }
                                            catch { }
                                        }

                                        if (taskCompoDtTime.Length > 0)
                                        {
                                            try
                                            {
                                                // The STATUS value counts seconds from this point;
                                                // for example, 3600 gives one hour after it. A value
                                                // that is not numeric throws, and LastUpdate is left
                                                // unset.
                                                DateTime Dt1970 = new DateTime(1970, 1, 1);
                                                double db = Convert.ToDouble(taskCompoDtTime);
                                                DateTime NewDt = Dt1970.AddSeconds(db);

                                                taskItem.LastUpdate = NewDt;
                                            }
                                            catch { }
                                        }

                                        if (isdtreminder != false)
                                        {
                                            try
                                            {
                                                // A value that does not fit a 16-bit integer, or is
                                                // not numeric, throws. The catch then leaves
                                                // PercentComplete as the constructor set it.
                                                taskItem.PercentComplete = Convert.ToInt16(taskReminderDtTime);
                                            }
                                            catch { }
                                        }

                                        // This assignment has no try of its own, so a failure here
                                        // goes to the outer catch and returns 0 before the task is
                                        // added.
                                        if (taskBody.Length > 0)
                                            taskItem.Body = taskBody;

                                        if (statusType.Length > 0)
                                        {
                                            // Only these five exact strings set Status. Any other
                                            // value leaves the status as the constructor set it.
                                            switch (statusType)
                                            {
                                                case "AZ_COMPLETED":
                                                    taskItem.Status = MapiTaskStatus.Complete;
                                                    break;
                                                case "AZ_DEFERRED":
                                                    taskItem.Status = MapiTaskStatus.Deferred;
                                                    break;
                                                case "AZ_INPROGRESS":
                                                    taskItem.Status = MapiTaskStatus.InProgress;
                                                    break;
                                                case "AZ_NOTASTARTED":
                                                    taskItem.Status = MapiTaskStatus.NotStarted;
                                                    break;
                                                case "AZ_WAITING":
                                                    taskItem.Status = MapiTaskStatus.Waiting;
                                                    break;
                                            }
                                        }

                                        // This is the only place the TEMPLATE=FALSE branch adds a
                                        // task. Any exception before this line means nothing is
                                        // added.
                                        mapiTaskCollection.Add(taskItem);


                                    }
                                    else
                                    { 
                                        // This builds the task only from the ref values: the
                                        // DtStart:/DtEND: slices if they were found, or else what
                                        // the caller passed. A parse failure reaches the outer
                                        // catch, which returns 0 with nothing added.
                                        DateTime StartDtTmp = Convert.ToDateTime(sDtStart);
                                        DateTime EndDtTmp = Convert.ToDateTime(sDtEnd);
                                        MapiTask taskItem = new MapiTask(subject, string.Empty, StartDtTmp, EndDtTmp);
                                        mapiTaskCollection.Add(taskItem);
                                    }

                                    // 15 is returned once a task has been added by either branch.
                                    return 15;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            // A missing file, a kind other than "20" or "15", or any exception in the steps above
            // returns 0.
            return 0;
        }

        /// <summary>
        /// The file is read once, and three independent try blocks each extract one field. A
        /// failure in one does not stop the others. The return value is the number after
        /// "DominoFItemID", or 0. SartEndDt and subject are written only when their tags are found.
        /// </summary>
        int getTaskDOMFileData(string eml_path, ref string subject, ref string SartEndDt)
        {
            int nDominoFItemID = 0;
            try
            {
                if (System.IO.File.Exists(eml_path))
                {
                    byte[] data = File.ReadAllBytes(eml_path);
                    string theMIMEText = Encoding.UTF8.GetString(data);

                    try
                    {
                        // When "DominoFItemID" is absent, index 1 throws and the id stays 0.
                        string[] strArrayBody4 = System.Text.RegularExpressions.Regex.Split(theMIMEText, "DominoFItemID");
                        if (strArrayBody4.Length > 0)
                        {
                            string dominoFItemID = strArrayBody4[1];


                            strArrayBody4 = System.Text.RegularExpressions.Regex.Split(dominoFItemID, "=");


                            if (strArrayBody4.Length > 1)
                            {
                                string strVal = strArrayBody4[1];


                                strArrayBody4 = System.Text.RegularExpressions.Regex.Split(strVal, ",");

                                if (strArrayBody4.Length > 0)
                                    nDominoFItemID = Convert.ToInt32(strArrayBody4[0]);
                            }
                        }
                    }
                    catch { }
                    try
                    {
                        // The "$" is escaped because Regex.Split reads its argument as a pattern,
                        // and an unescaped "$" would match the end of the text instead of the
                        // character.
                        string[] strArrayBody4 = System.Text.RegularExpressions.Regex.Split(theMIMEText, @"MPSMiddleTier\$");
                        if (strArrayBody4.Length > 0)
                        {
                            string strItem = strArrayBody4[1];


                            strArrayBody4 = System.Text.RegularExpressions.Regex.Split(strItem, "=");


                            if (strArrayBody4.Length > 1)
                            {
                                string strVal = strArrayBody4[1];


                                strArrayBody4 = System.Text.RegularExpressions.Regex.Split(strVal, ",");

                                if (strArrayBody4.Length > 0)
                                    SartEndDt = strArrayBody4[0];
                            }
                        }
                    }
                    catch { }

                    try
                    {
                        string[] strArrayBody4 = System.Text.RegularExpressions.Regex.Split(theMIMEText, @"TextValue\$");
                        if (strArrayBody4.Length > 0)
                        {
                            string strItem = strArrayBody4[1];


                            strArrayBody4 = System.Text.RegularExpressions.Regex.Split(strItem, "=");


                            if (strArrayBody4.Length > 1)
                            {
                                string strParts = strArrayBody4[1];


                                // A quoted subject that contains commas is split across several
                                // pieces here. The code below joins them back together.
                                strArrayBody4 = System.Text.RegularExpressions.Regex.Split(strParts, ",");

                                if (strArrayBody4.Length > 0)
                                {
                                    string strFinal = string.Empty;

                                    string strVal = strArrayBody4[0];
                                    // With three or more pieces, the closing quote is looked for
                                    // at the end of the last piece; otherwise it is looked for at
                                    // the end of piece 0.
                                    int nLastIndex = strArrayBody4.Length - 1;
                                    if (nLastIndex > 1)
                                        strFinal = strArrayBody4[nLastIndex];
                                    else
                                        strFinal = strArrayBody4[0];

                                    if (strVal[0] == '"')
                                    {
                                        if (strFinal[strFinal.Length - 1] == '"')
                                        {
                                            // With exactly two pieces, only piece 0 is used, with
                                            // one character removed from each end.
                                            if (nLastIndex == 1)
                                            {
                                                strVal = strVal.Remove(0, 1);
                                                strVal = strVal.Remove(strVal.Length - 1, 1);
                                            }
                                            else
                                            {
                                                string sVal = string.Empty;
                                                // Pieces 0 to nLastIndex are joined with the commas
                                                // removed by the split; the first piece loses its
                                                // opening quote and the joined text its closing one.
                                                for (int i = 0; i <= nLastIndex; i++)
                                                {
                                                    sVal += (i > 0 ? "," : "") + strArrayBody4[i];

                                                    if (i == 0)
                                                        sVal = strVal.Remove(0, 1);
                                                }

                                                // For the pieces "a, b and c" with a quote before
                                                // the a and after the c, the loop builds a,b,c" and
                                                // this removal leaves a,b,c.
                                                sVal = sVal.Remove(sVal.Length - 1, 1);

                                                strVal = sVal;
                                            }


                                        }
                                    }

                                    if (strVal.Length > 0)
                                    {
                                        // One leading and one trailing slash are removed, so
                                        // "/abc/" gives "abc". A value of a single "/" becomes
                                        // empty, the next check then throws, and subject stays
                                        // unchanged.
                                        if (strVal[0] == '/')
                                            strVal = strVal.Remove(0, 1);

                                        if (strVal[strVal.Length - 1] == '/')
                                            strVal = strVal.Remove(strVal.Length - 1, 1);

                                        // subject is written only when the value is not empty.
                                        subject = strVal;
                                    }
                                }

                            }
                        }
                    }
                    catch { }
                }

            }
            catch { }
            return nDominoFItemID;
        }

        /// <summary>
        /// Each call appends one line to TaskLogItems.dat, creating the file on the first call. The
        /// path is a plain concatenation, so strInstallationPath must end with a separator for the
        /// file to land inside that folder. Any I/O error drops the line silently.
        /// </summary>
        void writeLogFile(string str)
        {
            try
            {
                FileInfo fileInfo;
                FileStream fs = null;
                string fullPath = strInstallationPath + "TaskLogItems.dat";
                fileInfo = new FileInfo(fullPath);
                if (!fileInfo.Exists)
                    fs = fileInfo.Create();
                else
                    fs = new FileStream(fullPath, FileMode.Append);
                // Closing the StreamWriter flushes it and closes the FileStream it wraps.
                StreamWriter Sw = new StreamWriter(fs);
                Sw.WriteLine(str);
                Sw.Close();
            }
            catch { }
        }

        /// <summary>
        /// This works the same way as writeLogFile but appends to MIMEErrorItems.dat in the same
        /// folder.
        /// </summary>
        void writeLogFiles(string str)
        {
            try
            {
                FileInfo fileInfo;
                FileStream fs = null;
                string fullPath = strInstallationPath + "MIMEErrorItems.dat";
                fileInfo = new FileInfo(fullPath);
                if (!fileInfo.Exists)
                    fs = fileInfo.Create();
                else
                    fs = new FileStream(fullPath, FileMode.Append);
                StreamWriter Sw = new StreamWriter(fs);
                Sw.WriteLine(str);
                Sw.Close();
            }
            catch { }
        }

        /// <summary>
        /// If checkBox1 is unchecked, both checks are skipped and the result is true. If it is
        /// checked, the start date and the end date must each fall on or after the dateTimePicker3
        /// day and before the dateTimePicker4 day. For a range from day 1 to day 4, an item ending
        /// on day 4 returns false.
        /// </summary>
        bool allDatesOK(MapiCalendar calendarItem)
        {
            DateTime StartD = calendarItem.StartDate;
            DateTime EndD = calendarItem.EndDate;
            int totalValidate = 0;
            int totValidated = 0;
            try
            {
                if (checkBox1.Checked)
                {
                    totalValidate++;
                    DateTime frmDate = dateTimePicker3.Value;
                    DateTime toDate = dateTimePicker4.Value;

                    // Only the date parts are compared, so the time of day on the item and on the
                    // pickers does not matter.
                    DateTime dt1 = new DateTime(frmDate.Year, frmDate.Month, frmDate.Day);
                    DateTime dt2 = new DateTime(StartD.Year, StartD.Month, StartD.Day);
                    int result = DateTime.Compare(dt2, dt1);

                    if (result >= 0)
                    {

                        DateTime dt3 = new DateTime(toDate.Year, toDate.Month, toDate.Day);
                        result = DateTime.Compare(dt2, dt3);
                        // The upper bound is exclusive: an item on the dateTimePicker4 day itself
                        // is not counted.
                        if (result < 0)
                            totValidated++;
                    }
                }
            }
            catch { }
            // This repeats the check with EndD. An exception in either block comes after
            // totalValidate was incremented, so that check counts as failed.
            try
            {
                if (checkBox1.Checked)
                {
                    totalValidate++;
                    DateTime frmDate = dateTimePicker3.Value;
                    DateTime toDate = dateTimePicker4.Value;

                    DateTime dt1 = new DateTime(frmDate.Year, frmDate.Month, frmDate.Day);
                    DateTime dt2 = new DateTime(EndD.Year, EndD.Month, EndD.Day);
                    int result = DateTime.Compare(dt2, dt1);

                    if (result >= 0)
                    {

                        DateTime dt3 = new DateTime(toDate.Year, toDate.Month, toDate.Day);
                        result = DateTime.Compare(dt2, dt3);
                        if (result < 0)
                            totValidated++;
                    }
                }
            }
            catch { }

            // true comes back when no check ran, or when every check that ran passed.
            if (totalValidate == 0)
                return true;
            else if ((totValidated > 0) && (totalValidate == totValidated))
                return true;
            return false;
        }

    }
}
