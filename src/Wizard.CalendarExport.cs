/*
 * Turns calendar entries into iCalendar-style text blocks and appends them all to one
 * StreamWriter. It scans each entry's raw text for tagged fields and writes one block per accepted
 * entry. The folder source and the archive source run the same parser. The text after a
 * DESCRIPTION marker is split into CRLF lines, a tag at the start of a line carries a character
 * count, and the value sits on the following line or lines. An entry is written only when its
 * UniversalID field equals a fixed constant and at least one tag branch was entered; the writer
 * then gets a short prologue followed by a VEVENT block built up in a string. In the archive
 * source, an .eml entry is written from the calendar in its first attachment instead, a .txt
 * entry's text replaces the path of the entry after it, and progress and cancellation are checked
 * once per entry through UpdateProgressBar and bAbort.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using SharpCompress.Common;
using SharpCompress.Readers;
using Aspose.Email.Mapi;
using Aspose.Email.Calendar;
using Aspose.Email;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Builds export.ics in the temporary folder from exported calendar entries. Only iItemNo
        /// == -1 does any work; any other value just removes an earlier export.ics. When
        /// openedFromFolder is set, files are read from selectedFolder and its numbered
        /// subfolders. Otherwise entries come from the archive at sourceFilePath, and those under
        /// selectedFolder are first extracted to sTempDir. Every exception is caught inside the
        /// method, so a failing entry is dropped and the loop goes on.
        /// </summary>
        public void CreateCalendarIcsFile(int iItemNo)
        {
            // Declared outside the try so the finally block can reach it. It stays null when
            // iItemNo is not -1, and the null test in the finally block then skips Close, so a
            // call that only deletes the old file leaves no writer behind.
            StreamWriter icsOutputFile = null;
            try
            {
                // j counts files that existed when read. In the archive branch it also numbers the
                // Export{j}.tmp files, and it is raised only after an extraction produced a file,
                // so a failed extraction reuses the same name for the next entry.
                int itemCount = 0, j = 0;

                // GetTempPath returns the folder with a trailing separator, so appending the bare
                // file name gives a full path without an extra backslash.
                string sTempIcsFile = Path.GetTempPath();
                sTempIcsFile += @"export.ics";

                // The old file is deleted for every iItemNo. If Delete throws, for example on a
                // file held open elsewhere, control goes to the outer catch and nothing new is
                // created in that run.
                if (File.Exists(sTempIcsFile))
                {
                    File.Delete(sTempIcsFile);
                }

                {
                    if (iItemNo == -1)
                    {
                        // Passing false for append truncates any file of that name. Encoding.UTF8
                        // makes the writer emit a byte-order mark at the start of the new file.
                        // The writer stays open across the whole walk, so every block of both
                        // branches lands in this one file.
                        icsOutputFile = new StreamWriter(sTempIcsFile, false, Encoding.UTF8);

                        // Remove all temporary support files
                        string sTempDir = Path.GetTempPath() + @".ZN";
                        // A non-empty sNLSFDirPath replaces the default .ZN folder inside the
                        // temporary path. The folder chosen here is the one deleted recursively
                        // just below, so everything it held is removed before the export starts.
                        if (sNLSFDirPath.Length > 0)
                            sTempDir = sNLSFDirPath;

                        // Deleting and re-creating the folder gives each run an empty work area. A
                        // failure here is ignored, and later writes into sTempDir then fail one
                        // entry at a time inside their own catch blocks.
                        try
                        {
                            if (Directory.Exists(sTempDir))
                                Directory.Delete(sTempDir, true);
                            Directory.CreateDirectory(sTempDir);
                        }
                        catch
                        {

                        }

                        // The folder source is taken when openedFromFolder is set. Otherwise the
                        // else below opens sourceFilePath and reads it as an archive.
                        if (openedFromFolder && iItemNo == -1)
                        {
                            // totalFileCount runs across all visited folders, so the progress
                            // value keeps rising from one numbered subfolder to the next rather
                            // than restarting at zero for each folder.
                            int totalFileCount = 0;
                            // Starts at selectedFolder itself. From iDir 1 on it is rebuilt from
                            // selectedFolder, a backslash and the number, so iDir 2 gives
                            // selectedFolder\2.
                            string tempExportDirPath = selectedFolder;

                            // Folders are visited as selectedFolder, then selectedFolder\1,
                            // selectedFolder\2 and so on. The first number that does not exist ends
                            // the walk, so after a gap no further folder is read.
                            for (int iDir = 0; true; iDir++)
                            {
                                if (iDir > 0)
                                    tempExportDirPath = selectedFolder + @"\" + iDir.ToString();

                                // A missing selectedFolder ends the loop at iDir 0, so nothing is
                                // read and export.ics holds at most the encoding preamble.
                                if (Directory.Exists(tempExportDirPath) == false)
                                    break;

                                {
                                    // Only files directly inside each folder are listed; deeper
                                    // folders are reached only through the numbered names.
                                    // GetFiles sits outside the per-file try, so if it throws, the
                                    // outer catch ends the whole export.
                                    String[] sEntryArray = Directory.GetFiles(tempExportDirPath, "*.*", SearchOption.TopDirectoryOnly);

                                    for (int l = 0; l < sEntryArray.Length; l++)
                                    {
                                        try
                                        {
                                            // The counter rises before the abort test, so the
                                            // progress bar already counts the file that is then
                                            // left unprocessed when bAbort is set.
                                            totalFileCount += 1;
                                            UpdateProgressBar(totalFileCount);

                                            // This break leaves only the loop over the current
                                            // folder's files. The directory loop then goes on to
                                            // the next numbered folder, where its first file again
                                            // meets bAbort and breaks. The walk therefore still
                                            // visits every numbered folder but reads no file from
                                            // any of them.
                                            if (bAbort)
                                                break;

                                            try
                                            {
                                                string sFilePath = sEntryArray[l];

                                                // Skips a file removed after GetFiles listed it, so
                                                // j counts only files still present when they are
                                                // reached.
                                                if (File.Exists(sFilePath))
                                                {
                                                    j++;

                                                    // The whole file is decoded as UTF-8 whatever its
                                                    // real encoding. Invalid byte sequences become
                                                    // replacement characters rather than throwing, so an
                                                    // odd file reaches the marker search instead of
                                                    // failing here.
                                                    byte[] arraySrc = System.IO.File.ReadAllBytes(sFilePath);
                                                    string sICSFile = System.Text.Encoding.UTF8.GetString(arraySrc);

                                                    // In the pattern, "a+" lets one or more 'a' precede
                                                    // DESCRIPTION:. Regex.Split puts the text before the
                                                    // first match into element 0, so element 1 is the
                                                    // text between the first and second match, or up to
                                                    // the end of the file when there is only one match.
                                                    string[] arrLines = System.Text.RegularExpressions.Regex.Split(sICSFile, "meta+DESCRIPTION:");

                                                    // A file with no marker yields a single element and
                                                    // is passed over without any output.
                                                    if (arrLines.Length > 1)
                                                    {
                                                        // sMeta is kept whole for the offset-based reads and
                                                        // the field searches below, while arrLines holds the
                                                        // same text cut into lines.
                                                        string sMeta = arrLines[1];
                                                        // Only CRLF breaks split here. A file that uses bare
                                                        // LF gives a single element, and the line loop
                                                        // below, which starts at 1, then does not run.
                                                        arrLines = System.Text.RegularExpressions.Regex.Split(sMeta, "\r\n");

                                                        // All fields start empty for each file. Most of them
                                                        // have a matching flag below, so the first accepted
                                                        // occurrence of a tag wins and later repeats of it
                                                        // are ignored.
                                                        string sNote = string.Empty, sNoteCharSet = string.Empty, sNoteFileName = string.Empty, sCategories = string.Empty, sNoteID = string.Empty, sBorn = string.Empty, sDueDate = string.Empty;
                                                        string sOrganization = string.Empty;
                                                        string sFull = string.Empty;
                                                        string sCity = string.Empty;
                                                        string sName = string.Empty;
                                                        string sHeader = string.Empty;
                                                        string sEmail = string.Empty;
                                                        string sNoteClass = string.Empty;
                                                        String sNoteColor = string.Empty;
                                                        string sNoteTitle = string.Empty;
                                                        string sUniversalID = string.Empty;
                                                        string sSensitivity = string.Empty;
                                                        string sAllDayEvent = string.Empty;

                                                        // Collects one value per accepted date group. Unlike
                                                        // the single-value fields it has no flag, so every
                                                        // accepted group adds an item, and each item becomes
                                                        // its own CATEGORIES line.
                                                        List<string> arrCategories = new List<string>();
                                                        // bNote records that some tag branch was entered,
                                                        // even if reading its value then failed. A file with
                                                        // a matching ID is written only when this is true.
                                                        bool bNote = false;
                                                        bool bNoteBody = false;
                                                        bool bCategories = false;
                                                        bool bCharSet = false;

                                                        bool bNoteID = false;
                                                        bool bBorn = false;
                                                        bool bClass = false;
                                                        bool bColor = false;
                                                        bool bType = false;

                                                        // bCrossRef marks that a repeat-rule line was
                                                        // consumed, so only the first such line fills the
                                                        // title and the related parts.
                                                        bool bCrossRef = false;

                                                        // Starts at 1 because element 0 is the rest of the
                                                        // marker line itself, the text right after
                                                        // DESCRIPTION:. Several branches read arrLines[i +
                                                        // 1] or [i + 2]. Past the end these throw, the catch
                                                        // at the bottom of the body swallows it, and the
                                                        // loop goes on with the next line.
                                                        for (int i = 1; i < arrLines.Length; i++)
                                                        {
                                                            try
                                                            {
                                                                // The pattern ends in "e+:", so one or more 'e'
                                                                // before the colon matches. Without this field the
                                                                // split has one element and the name stays empty;
                                                                // the tags of the line are still read.
                                                                string[] arrBuffer = System.Text.RegularExpressions.Regex.Split(sMeta, "AttachmentFileName+:");

                                                                // sMeta never changes, so the name is parsed from
                                                                // the same place on every pass. After the first
                                                                // non-empty read, the length test blocks further
                                                                // reads, while an empty result is parsed again on
                                                                // the next line.
                                                                if (arrBuffer.Length > 1)
                                                                    if (sNoteFileName.Length == 0)
                                                                    {
                                                                        string sBuffer = arrBuffer[1];
                                                                        arrBuffer = System.Text.RegularExpressions.Regex.Split(sBuffer, "\r\n");
                                                                        if (arrBuffer.Length > 0)
                                                                        {
                                                                            sNoteFileName = arrBuffer[0];

                                                                            // A value quoted at both ends loses both quotes, so
                                                                            // "\"a.txt\"" becomes a.txt. A value made of one
                                                                            // quote character throws on the second Remove, which
                                                                            // ends the handling of that line. A lone leading
                                                                            // quote means the name may run on into the next
                                                                            // line.
                                                                            if (sNoteFileName.StartsWith("\"") && sNoteFileName.EndsWith("\""))
                                                                            {
                                                                                sNoteFileName = sNoteFileName.Remove(0, 1);
                                                                                sNoteFileName = sNoteFileName.Remove(sNoteFileName.Length - 1, 1);
                                                                            }
                                                                            else
                                                                                if (sNoteFileName.StartsWith("\""))
                                                                            {
                                                                                // When the next line of the field ends in a quote,
                                                                                // both quotes are dropped and the two parts are
                                                                                // joined with no separator: "\"my" and "file.txt\""
                                                                                // give myfile.txt. When that line is missing or
                                                                                // empty, the index throws and the name keeps its
                                                                                // leading quote.
                                                                                try
                                                                                {
                                                                                    string sBuffer2 = arrBuffer[1];
                                                                                    if (sBuffer2[sBuffer2.Length - 1] == '\"')
                                                                                    {
                                                                                        sBuffer2 = sBuffer2.Remove(sBuffer2.Length - 1);
                                                                                        sNoteFileName = sNoteFileName.Remove(0, 1);
                                                                                        sNoteFileName += sBuffer2;
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {

                                                                                }
                                                                            }

                                                                            // When the name holds two or more '@', it is cut at
                                                                            // the first space after the first '@'. For example
                                                                            // "a@b@c d" becomes "a@b@c". A name with one '@', or
                                                                            // with no space after the first one, stays whole.
                                                                            try
                                                                            {
                                                                                int nBufferIndex = 0;
                                                                                nBufferIndex = sNoteFileName.IndexOf('@', 0);
                                                                                if (nBufferIndex != -1)
                                                                                {
                                                                                    int nBufferIndex2 = sNoteFileName.IndexOf('@', nBufferIndex + 1);
                                                                                    if (nBufferIndex2 != -1)
                                                                                    {
                                                                                        int nBufferIndex3 = sNoteFileName.IndexOf(' ', nBufferIndex);
                                                                                        if (nBufferIndex3 != -1)
                                                                                            sNoteFileName = sNoteFileName.Substring(0, nBufferIndex3);
                                                                                    }
                                                                                }
                                                                            }
                                                                            catch
                                                                            {

                                                                            }
                                                                        }
                                                                    }

                                                                // Here "D+:" allows several 'D' before the colon.
                                                                // Split returns at least one element, so the Length
                                                                // test passes anyway. A missing field shows up as
                                                                // the arrBuffer[1] access throwing, which the catch
                                                                // below swallows, leaving the ID empty.
                                                                arrBuffer = System.Text.RegularExpressions.Regex.Split(sMeta, "UniversalID+:");
                                                                if (arrBuffer.Length > 0)
                                                                    if (sUniversalID.Length == 0)
                                                                    {
                                                                        try
                                                                        {
                                                                            string sBuffer = arrBuffer[1];
                                                                            arrBuffer = System.Text.RegularExpressions.Regex.Split(sBuffer, "\r\n");
                                                                            sUniversalID = arrBuffer[0];

                                                                            // A value other than the constant ends the line loop
                                                                            // at once, and the check after the loop then skips
                                                                            // the file, so no block is written. A matching value
                                                                            // stays set, and the length test above stops it
                                                                            // being read again on later lines.
                                                                            if (sUniversalID != "00000000000000000000000000000000") break;
                                                                        }
                                                                        catch
                                                                        {

                                                                        }
                                                                    }

                                                                // These flags are recomputed for every line. Each
                                                                // records whether the character at index 1, 2, 4 or
                                                                // 5 parses as a number, and each tag branch below
                                                                // demands one of them. A line too short for an index
                                                                // throws in Substring and leaves that flag false.
                                                                bool bTempTagX = false,
                                                                    bTempTags = false,
                                                                    bTempTagsX = false,
                                                                    bTempTagFour = false;

                                                                try
                                                                {
                                                                    // Trim turns a whitespace character into an empty
                                                                    // string, which TryParse rejects, so only a digit
                                                                    // sets the flag. Index 1 is tested by the "0nR0" and
                                                                    // "0nR$" branches and by the date-group branch.
                                                                    string sTempTag = arrLines[i].Substring(1, 1);
                                                                    int iTemp;

                                                                    if (int.TryParse(sTempTag.Trim(), out iTemp))
                                                                        bTempTagX = true;
                                                                }
                                                                catch
                                                                {

                                                                }

                                                                try
                                                                {
                                                                    // Index 2 is tested by the "0nR1", "0nR2", "0qR>"
                                                                    // and "0r?0" branches.
                                                                    string sTempTag = arrLines[i].Substring(2, 1);
                                                                    int iTemp;

                                                                    if (int.TryParse(sTempTag.Trim(), out iTemp))
                                                                        bTempTags = true;
                                                                }
                                                                catch
                                                                {

                                                                }

                                                                try
                                                                {
                                                                    // Index 4 is tested only by the two text reads, the
                                                                    // "0*" branch and the "0EnR" branch.
                                                                    string sTempTag = arrLines[i].Substring(4, 1);
                                                                    int iTemp;

                                                                    if (int.TryParse(sTempTag.Trim(), out iTemp))
                                                                        bTempTagsX = true;
                                                                }
                                                                catch
                                                                {

                                                                }

                                                                try
                                                                {
                                                                    // Index 5 is tested only by the repeat-rule branch
                                                                    // further down.
                                                                    string sTempTag = arrLines[i].Substring(5, 1);
                                                                    int iTemp;

                                                                    if (int.TryParse(sTempTag.Trim(), out iTemp))
                                                                        bTempTagFour = true;
                                                                }
                                                                catch
                                                                {

                                                                }

                                                                // The "0*" branch reads the main note text. Its
                                                                // count is the line with every "0*" removed:
                                                                // "0*1250" has a digit at index 4 and gives 1250.
                                                                // When the rest is not a number, TryParse leaves
                                                                // iTemp at 0 and the note comes out empty.
                                                                if (arrLines[i].IndexOf(@"0*", 0) == 0)
                                                                {
                                                                    // bNoteBody makes the first successful read final.
                                                                    // Once it is set, later "0*" lines skip this block
                                                                    // and are tested against the other tags instead.
                                                                    if (bTempTagsX && !bNoteBody)
                                                                    {
                                                                        try
                                                                        {
                                                                            bNote = true;
                                                                            try
                                                                            {
                                                                                string sBuffer = arrLines[i].Replace(@"0*", "");
                                                                                int iTemp = 0;
                                                                                bool bRetVal = int.TryParse(sBuffer, out iTemp);

                                                                                // The tag line plus CRLF is searched for from the
                                                                                // start of sMeta. When an identical line appears
                                                                                // earlier in the text, the characters after that
                                                                                // earlier copy are read instead.
                                                                                string sSearch = arrLines[i];
                                                                                sSearch += "\r\n";
                                                                                int iBufferIndex = sMeta.IndexOf(sSearch, 0);
                                                                                if (iBufferIndex != -1)
                                                                                {
                                                                                    // The request is iTemp + 100 characters from the end
                                                                                    // of the tag line. The extra 100 leave room for
                                                                                    // escape sequences that shrink under the
                                                                                    // replacements below, so at least iTemp characters
                                                                                    // remain to keep. Example: iTemp 40 reads 140
                                                                                    // characters, when that many remain after the tag
                                                                                    // line; otherwise only iTemp are read. When even
                                                                                    // those pass the end, Substring throws, the catch
                                                                                    // leaves sNote empty, and the line-based path below
                                                                                    // runs instead.
                                                                                    if (iBufferIndex + sSearch.Length + iTemp + 100 < sMeta.Length)
                                                                                        sNote = sMeta.Substring(iBufferIndex + sSearch.Length, iTemp + 100);
                                                                                    else
                                                                                        sNote = sMeta.Substring(iBufferIndex + sSearch.Length, iTemp);

                                                                                    // Order matters here. The three-part sequence must
                                                                                    // become a line break before "=3D" and then every
                                                                                    // lone '=' are replaced. Done the other way,
                                                                                    // "=0D=0A=09" would turn into three separate breaks
                                                                                    // with the hex digits left between them.
                                                                                    sNote = sNote.Replace(@"=0D=0A=09", Environment.NewLine);
                                                                                    sNote = sNote.Replace(@"=3D", "\"");
                                                                                    // Each remaining '=' becomes Environment.NewLine,
                                                                                    // which is two characters on Windows, so the text
                                                                                    // can grow before the cut below.
                                                                                    sNote = sNote.Replace(@"=", Environment.NewLine);

                                                                                    // The cut happens after decoding, so iTemp limits
                                                                                    // decoded characters, not the raw characters stored
                                                                                    // in the file.
                                                                                    if (sNote.Length > iTemp) sNote = sNote.Substring(0, iTemp);
                                                                                    bNoteBody = true;
                                                                                }
                                                                            }
                                                                            catch
                                                                            {

                                                                            }

                                                                            // Runs when the offset read gave nothing: the tag
                                                                            // line was not found, Substring ran past the end and
                                                                            // threw, or iTemp was 0.
                                                                            if (sNote.Length <= 0)
                                                                            {
                                                                                string sBuffer = arrLines[i].Replace(@"0*", "");
                                                                                int iTemp = 0;
                                                                                bool bRetVal = int.TryParse(sBuffer, out iTemp);

                                                                                // A next line longer than the count yields the value
                                                                                // directly. Otherwise the following lines are joined
                                                                                // without their CRLF until iTemp characters exist:
                                                                                // iTemp 10 with lines of 6 and 7 characters takes
                                                                                // both and cuts to 10. Running out of lines throws,
                                                                                // and the catch below moves on with the partial text
                                                                                // kept in sNote and bNoteBody still false.
                                                                                if (iTemp < arrLines[i + 1].Length)
                                                                                {
                                                                                    sNote = arrLines[i + 1].Substring(0, iTemp);
                                                                                    bNoteBody = true;
                                                                                }
                                                                                else
                                                                                {
                                                                                    for (int j1 = i + 1; sNote.Length < iTemp; j1++)
                                                                                        sNote += arrLines[j1];

                                                                                    if (sNote.Length > iTemp) sNote = sNote.Substring(0, iTemp);
                                                                                    bNoteBody = true;
                                                                                }

                                                                                // There is no "=0D=0A=09" step on this path; once "=3D"
                                                                                // is a quote, every other '=' becomes a line break.
                                                                                sNote = sNote.Replace(@"=3D", "\"");
                                                                                sNote = sNote.Replace(@"=", Environment.NewLine);
                                                                            }
                                                                            // Skipping the remaining tag tests for this line,
                                                                            // both after success and after an error, keeps a
                                                                            // "0*" line from also being read as another tag.
                                                                            continue;
                                                                        }
                                                                        catch
                                                                        {
                                                                            continue;
                                                                        }
                                                                    }
                                                                }

                                                                // The "0EnR" branch fills sNoteCharSet in the same
                                                                // way as the note text, and that value wins over
                                                                // sNote as the URL;TYPE= text later. Lines starting
                                                                // with "0EnR*4" are left out, and bCharSet makes the
                                                                // first read final.
                                                                if (arrLines[i].IndexOf(@"0EnR", 0) == 0)
                                                                {
                                                                    // When the digit test or the "0EnR*4" exclusion
                                                                    // fails, nothing is consumed here and the same line
                                                                    // falls through to the remaining tag tests.
                                                                    if (bTempTagsX)
                                                                        if (arrLines[i].IndexOf(@"0EnR*4", 0) != 0 && !bCharSet)
                                                                        {
                                                                            try
                                                                            {
                                                                                bNote = true;
                                                                                try
                                                                                {
                                                                                    string sBuffer = arrLines[i].Replace(@"0EnR", "");
                                                                                    int iTemp = 0;
                                                                                    bool bRetVal = int.TryParse(sBuffer, out iTemp);

                                                                                    string sSearch = arrLines[i];
                                                                                    sSearch += "\r\n";
                                                                                    int iBufferIndex = sMeta.IndexOf(sSearch, 0);

                                                                                    if (iBufferIndex != -1)
                                                                                    {
                                                                                        if (iBufferIndex + sSearch.Length + iTemp + 100 < sMeta.Length)
                                                                                            sNoteCharSet = sMeta.Substring(iBufferIndex + sSearch.Length, iTemp + 100);
                                                                                        else
                                                                                            sNoteCharSet = sMeta.Substring(iBufferIndex + sSearch.Length, iTemp);

                                                                                        sNoteCharSet = sNoteCharSet.Replace(@"=0D=0A=09", Environment.NewLine);
                                                                                        sNoteCharSet = sNoteCharSet.Replace(@"=3D", "\"");
                                                                                        sNoteCharSet = sNoteCharSet.Replace(@"=", Environment.NewLine);

                                                                                        // When decoding leaves more than iTemp characters,
                                                                                        // the text is cut at the first occurrence of a fixed
                                                                                        // three-character marker if there is one. That can
                                                                                        // leave more than iTemp characters when the marker
                                                                                        // lies further on. Without the marker the text is
                                                                                        // cut to iTemp.
                                                                                        if (sNoteCharSet.Length > iTemp)
                                                                                        {
                                                                                            int nFixYYYY = sNoteCharSet.IndexOf(@"¨½É", 0);
                                                                                            if (nFixYYYY != -1)
                                                                                                sNoteCharSet = sNoteCharSet.Substring(0, nFixYYYY);
                                                                                            else
                                                                                                sNoteCharSet = sNoteCharSet.Substring(0, iTemp);
                                                                                        }

                                                                                        bCharSet = true;
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {

                                                                                }

                                                                                // This is the same line-joining fallback as for the
                                                                                // note text, used only when the offset read produced
                                                                                // nothing.
                                                                                if (sNoteCharSet.Length <= 0)
                                                                                {
                                                                                    string sBuffer = arrLines[i].Replace(@"0EnR", "");
                                                                                    int iTemp = 0;
                                                                                    bool bRetVal = int.TryParse(sBuffer, out iTemp);

                                                                                    if (iTemp < arrLines[i + 1].Length)
                                                                                    {
                                                                                        sNoteCharSet = arrLines[i + 1].Substring(0, iTemp);
                                                                                        bCharSet = true;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        for (int j2 = i + 1; sNoteCharSet.Length < iTemp; j2++)
                                                                                            sNoteCharSet += arrLines[j2];

                                                                                        if (sNoteCharSet.Length > iTemp) sNoteCharSet = sNoteCharSet.Substring(0, iTemp);
                                                                                        bCharSet = true;
                                                                                    }

                                                                                    sNoteCharSet = sNoteCharSet.Replace(@"=3D", "\"");
                                                                                    sNoteCharSet = sNoteCharSet.Replace(@"=", Environment.NewLine);
                                                                                }
                                                                                continue;
                                                                            }
                                                                            catch
                                                                            {
                                                                                continue;
                                                                            }
                                                                        }
                                                                }

                                                                // The "0nR0" value becomes DTEND and the text of the
                                                                // prologue's SUMMARY line. The count caps the value:
                                                                // with count 5, the next line "abcdefgh" gives
                                                                // "abcde", while the next line "abc" is taken whole.
                                                                if (arrLines[i].IndexOf(@"0nR0", 0) == 0 && bTempTagX != false && !bNoteID)
                                                                {
                                                                    bNote = true;

                                                                    string sBuffer = arrLines[i].Replace(@"0nR0", "");
                                                                    int iBuffer = 0;
                                                                    bool bRetVal = int.TryParse(sBuffer, out iBuffer);

                                                                    if (iBuffer < arrLines[i + 1].Length)
                                                                    {
                                                                        sNoteID = arrLines[i + 1].Substring(0, iBuffer);
                                                                        bNoteID = true;
                                                                    }
                                                                    else
                                                                    {
                                                                        sNoteID = arrLines[i + 1];
                                                                        bNoteID = true;
                                                                    }
                                                                }
                                                                else if (arrLines[i].IndexOf(@"0nR1", 0) == 0 && bTempTags != false && !bBorn)
                                                                {
                                                                    // The "0nR1" value becomes DTSTAMP. It is built from
                                                                    // two slices of the value line: characters 0 to 7, a
                                                                    // 'T', then characters 9 to 12 and ":00Z", with
                                                                    // index 8 skipped. A value line "abcdefgh-ijkl"
                                                                    // gives "abcdefghTijkl:00Z".
                                                                    bNote = true;

                                                                    string sBuffer = arrLines[i].Replace(@"0nR1", "");
                                                                    int iBuffer = 0;
                                                                    bool bRetVal = int.TryParse(sBuffer, out iBuffer);

                                                                    // The count only picks which line holds the value:
                                                                    // the next line when it is longer than the count,
                                                                    // otherwise the one after it. A value line shorter
                                                                    // than 13 characters throws on the second slice, so
                                                                    // sBorn keeps just its first eight characters and
                                                                    // bBorn stays false, and a later "0nR1" line can
                                                                    // replace it.
                                                                    if (iBuffer < arrLines[i + 1].Length)
                                                                    {
                                                                        sBorn = arrLines[i + 1].Substring(0, 8);
                                                                        sBuffer = arrLines[i + 1].Substring(9, 4);
                                                                        sBuffer += ":00Z";
                                                                        bBorn = true;
                                                                    }
                                                                    else
                                                                    {
                                                                        sBorn = arrLines[i + 2].Substring(0, 8);
                                                                        sBuffer = arrLines[i + 2].Substring(9, 4);
                                                                        sBuffer += ":00Z";

                                                                        bBorn = true;
                                                                    }

                                                                    sBorn = sBorn + "T" + sBuffer;
                                                                }
                                                                else if (arrLines[i].IndexOf(@"0nR2", 0) == 0 && bTempTags != false && !bClass)
                                                                {
                                                                    // The "0nR2" value feeds DTSTART and is sliced the
                                                                    // same way as the "0nR1" value. Its date part may
                                                                    // later be replaced by the date part of sBorn.
                                                                    bNote = true;

                                                                    string sBuffer = arrLines[i].Replace(@"0nR2", "");
                                                                    int iBuffer = 0;
                                                                    bool bRetVal = int.TryParse(sBuffer, out iBuffer);

                                                                    if (iBuffer < arrLines[i + 1].Length)
                                                                    {
                                                                        sNoteClass = arrLines[i + 1].Substring(0, 8);
                                                                        sBuffer = arrLines[i + 1].Substring(9, 4);
                                                                        sBuffer += ":00Z";
                                                                        bClass = true;
                                                                        if (arrLines[i + 1].Length == 9)
                                                                            sAllDayEvent = @"YYYYMMDDTHHMM00Z";
                                                                    }
                                                                    else
                                                                    {
                                                                        sNoteClass = arrLines[i + 2].Substring(0, 8);
                                                                        sBuffer = arrLines[i + 2].Substring(9, 4);
                                                                        sBuffer += ":00Z";
                                                                        bClass = true;
                                                                        if (arrLines[i + 2].Length == 9)
                                                                            sAllDayEvent = @"YYYYMMDDTHHMM00Z";
                                                                    }

                                                                    sNoteClass = sNoteClass + "T" + sBuffer;
                                                                }
                                                                else
                                                                {
                                                                    // The categories value is taken only when the next
                                                                    // line is longer than the count; it is then cut to
                                                                    // the count. When the line is not longer, this line
                                                                    // is skipped, bCategories stays false, and a later
                                                                    // "0nR$" line may still supply the value.
                                                                    if (arrLines[i].IndexOf(@"0nR$", 0) == 0)
                                                                    {
                                                                        if (bTempTagX && !bCategories)
                                                                        {
                                                                            bNote = true;

                                                                            string sBuffer = arrLines[i].Replace(@"0nR$", "");
                                                                            int iBuffer = 0;
                                                                            bool bRetVal = int.TryParse(sBuffer, out iBuffer);

                                                                            if (iBuffer >= arrLines[i + 1].Length)
                                                                                continue;

                                                                            try
                                                                            {
                                                                                sCategories = arrLines[i + 1];
                                                                                bCategories = true;

                                                                                // The quote replacement runs before the cut, so each
                                                                                // "=3D" shortens the text by two characters before
                                                                                // it is measured against iBuffer.
                                                                                sCategories = sCategories.Replace(@"=3D", "\"");

                                                                                if (sCategories.Length > iBuffer)
                                                                                    sCategories = sCategories.Substring(0, iBuffer);

                                                                                continue;
                                                                            }
                                                                            catch
                                                                            {
                                                                                continue;
                                                                            }
                                                                        }
                                                                    }

                                                                    // The "0qR>" value drives the COMMENT line through
                                                                    // the mapping further down. Only the first accepted
                                                                    // value counts, and a next line not longer than the
                                                                    // count leaves it unset.
                                                                    if (arrLines[i].IndexOf(@"0qR>", 0) == 0 && bTempTags != false && !bColor)
                                                                    {
                                                                        bNote = true;

                                                                        string sBuffer = arrLines[i].Replace(@"0qR>", "");
                                                                        int iBuffer = 0;
                                                                        bool bRetVal = int.TryParse(sBuffer, out iBuffer);

                                                                        if (iBuffer < arrLines[i + 1].Length)
                                                                        {
                                                                            sSensitivity = arrLines[i + 1].Substring(0, iBuffer);
                                                                            bColor = true;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // A "0qf$0" line whose text contains ":date"
                                                                        // anywhere starts a two-line group. The next line
                                                                        // must start with "1nM0" and have a number at its
                                                                        // index 1, and the line after that holds a value cut
                                                                        // to the count given on the "1nM0" line. Either way
                                                                        // the group ends with continue, so no other tag test
                                                                        // sees this line.
                                                                        if (arrLines[i].IndexOf(@"0qf$0", 0) == 0)
                                                                            if (arrLines[i].LastIndexOf(@":date") != -1)
                                                                            {
                                                                                bNote = true;

                                                                                try
                                                                                {
                                                                                    // When this test fails, bTempTagX keeps the value
                                                                                    // computed for the current line; the test can only
                                                                                    // turn the flag on.
                                                                                    string sTemp = arrLines[i + 1].Substring(1, 1);
                                                                                    int nTemp;
                                                                                    if (int.TryParse(sTemp.Trim(), out nTemp))
                                                                                        bTempTagX = true;
                                                                                }
                                                                                catch
                                                                                {

                                                                                }

                                                                                if (arrLines[i + 1].IndexOf(@"1nM0", 0) != 0 || !bTempTagX)
                                                                                {
                                                                                    continue;
                                                                                }

                                                                                string sBuffer = arrLines[i + 1].Replace(@"1nM0", "");
                                                                                int iBuffer = 0;
                                                                                bool bRetVal = int.TryParse(sBuffer, out iBuffer);

                                                                                // A value line not longer than the count adds
                                                                                // nothing, but the group is still consumed by the
                                                                                // continue below.
                                                                                if (iBuffer < arrLines[i + 2].Length)
                                                                                {
                                                                                    string sOrg = arrLines[i + 2].Substring(0, iBuffer);
                                                                                    arrCategories.Add(sOrg);
                                                                                }
                                                                                continue;
                                                                            }

                                                                        // The "0r?0" value only decides whether an empty
                                                                        // PRIORITY line is written; its text does not appear
                                                                        // in the output.
                                                                        if (arrLines[i].IndexOf(@"0r?0", 0) == 0 && bTempTags != false && !bType)
                                                                        {
                                                                            bNote = true;

                                                                            string sBuffer = arrLines[i].Replace(@"0r?0", "");
                                                                            int iBuffer = 0;
                                                                            int.TryParse(sBuffer, out iBuffer);

                                                                            if (iBuffer < arrLines[i + 1].Length)
                                                                            {
                                                                                sDueDate = arrLines[i + 1].Substring(0, iBuffer);
                                                                                bType = true;
                                                                            }
                                                                        }
                                                                        else if (arrLines[i].IndexOf(@"0qn{0", 0) == 0)
                                                                        {
                                                                            // bTempTagFour requires a number right after the
                                                                            // five-character "0qn{0" prefix. Only the first
                                                                            // accepted repeat-rule line is read.
                                                                            if (bTempTagFour && !bCrossRef)
                                                                            {
                                                                                bNote = true;
                                                                                string sBuffer = arrLines[i].Replace(@"0qn{0", "");
                                                                                int iBuffer = 0;
                                                                                bool bRetVal = int.TryParse(sBuffer, out iBuffer);

                                                                                if (iBuffer < arrLines[i + 1].Length)
                                                                                {
                                                                                    {
                                                                                        // The value is cut to the count and split at each
                                                                                        // U+0001 control character. Element 0 becomes the
                                                                                        // title used in X-Rep-Id and in the UID, and the
                                                                                        // number of parts selects which of the layouts below
                                                                                        // is read.
                                                                                        string sRepeatRuleData = arrLines[i + 1].Substring(0, iBuffer);
                                                                                        string[] arrRepeatRules = System.Text.RegularExpressions.Regex.Split(sRepeatRuleData, "\x01");

                                                                                        if (arrRepeatRules.Length > 0)
                                                                                        {
                                                                                            sNoteTitle = arrRepeatRules[0];
                                                                                            // Two parts: when the first part holds "1nK1", the
                                                                                            // second part is tested for three prefixes in turn.
                                                                                            // Each prefix found sets its field to the whole part
                                                                                            // with that prefix removed, so one part holding
                                                                                            // several prefixes fills several fields at once.
                                                                                            if (arrRepeatRules.Length == 2)
                                                                                            {
                                                                                                if (arrRepeatRules[0].IndexOf(@"1nK1", 0) != -1)
                                                                                                {
                                                                                                    sBuffer = arrRepeatRules[0].Replace(@"1nK1", "");

                                                                                                    if (arrRepeatRules[1].IndexOf(@"2Kt1*", 0) != -1)
                                                                                                        sFull = arrRepeatRules[1].Replace(@"2Kt1*", "");

                                                                                                    if (arrRepeatRules[1].IndexOf(@"KA1", 0) != -1)
                                                                                                        sEmail = arrRepeatRules[1].Replace(@"KA1", "");
                                                                                                    // In the verbatim literal, \t is a backslash
                                                                                                    // followed by 't', not a tab character, so the part
                                                                                                    // must contain those two characters followed by
                                                                                                    // "0QP".
                                                                                                    if (arrRepeatRules[1].IndexOf(@"\t0QP", 0) != -1)
                                                                                                        sOrganization = arrRepeatRules[1].Replace(@"\t0QP", "");
                                                                                                }
                                                                                            }
                                                                                            else if (arrRepeatRules.Length == 3)
                                                                                            {
                                                                                                // Three parts: the header and sFull come from part
                                                                                                // 1, the e-mail from part 1 or else part 2, and the
                                                                                                // organization from part 2.
                                                                                                if (arrRepeatRules[0].IndexOf(@"1nK1", 0) != -1)
                                                                                                {
                                                                                                    sBuffer = arrRepeatRules[0].Replace(@"1nK1", "");

                                                                                                    if (arrRepeatRules[1].IndexOf(@"UIR2", 0) != -1)
                                                                                                    {
                                                                                                        sHeader = arrRepeatRules[1];
                                                                                                        sHeader = sHeader.Replace(@"UIR2", "");
                                                                                                    }
                                                                                                    if (arrRepeatRules[1].IndexOf(@"2Kt1*", 0) != -1)
                                                                                                        sFull = arrRepeatRules[1].Replace(@"2Kt1*", "");

                                                                                                    if (arrRepeatRules[1].IndexOf(@"KA1", 0) != -1)
                                                                                                        sEmail = arrRepeatRules[1].Replace(@"KA1", "");
                                                                                                    else if (arrRepeatRules[2].IndexOf(@"KA1", 0) != -1)
                                                                                                        sEmail = arrRepeatRules[2].Replace(@"KA1", "");

                                                                                                    if (arrRepeatRules[2].IndexOf(@"\t0QP", 0) != -1)
                                                                                                        sOrganization = arrRepeatRules[2].Replace(@"\t0QP", "");
                                                                                                }
                                                                                            }
                                                                                            else if (arrRepeatRules.Length == 4)
                                                                                            {
                                                                                                // Four parts: the header comes from part 1, the
                                                                                                // e-mail from part 2 and the organization from part
                                                                                                // 3. sFull is not read in this layout.
                                                                                                if (arrRepeatRules[0].IndexOf(@"1nK1", 0) != -1)
                                                                                                {
                                                                                                    sBuffer = arrRepeatRules[0].Replace(@"1nK1", "");

                                                                                                    if (arrRepeatRules[1].IndexOf(@"UIR2", 0) != -1)
                                                                                                    {
                                                                                                        sHeader = arrRepeatRules[1];
                                                                                                        sHeader = sHeader.Replace(@"UIR2", "");
                                                                                                    }

                                                                                                    if (arrRepeatRules[2].IndexOf(@"KA1", 0) != -1)
                                                                                                        sEmail = arrRepeatRules[2].Replace(@"KA1", "");

                                                                                                    if (arrRepeatRules[3].IndexOf(@"\t0QP", 0) != -1)
                                                                                                        sOrganization = arrRepeatRules[3].Replace(@"\t0QP", "");

                                                                                                    // With an organization present, line breaks are
                                                                                                    // removed from the title. The search text is a
                                                                                                    // verbatim literal holding a raw line break, so it
                                                                                                    // matches only the exact line-ending characters
                                                                                                    // stored in this source file.
                                                                                                    if (sOrganization.Length > 0)
                                                                                                        sNoteTitle = sNoteTitle.Replace(@"
", @"");
                                                                                                }
                                                                                            }
                                                                                            else if (arrRepeatRules.Length == 5)
                                                                                                if (arrRepeatRules[0].IndexOf(@"1nK1", 0) != -1)
                                                                                                {
                                                                                                    sBuffer = arrRepeatRules[0].Replace(@"1nK1", "");

                                                                                                    // Five parts: the header comes from part 1, the
                                                                                                    // e-mail from 2, the city from 3 and the name from
                                                                                                    // 4. The organization and sFull keep whatever they
                                                                                                    // held before.
                                                                                                    if (arrRepeatRules[1].IndexOf(@"UIR2", 0) != -1)
                                                                                                    {
                                                                                                        sHeader = arrRepeatRules[1];
                                                                                                        sHeader = sHeader.Replace(@"UIR2", "");
                                                                                                    }

                                                                                                    if (arrRepeatRules[2].IndexOf(@"KA1", 0) != -1)
                                                                                                        sEmail = arrRepeatRules[2].Replace(@"KA1", "");

                                                                                                    if (arrRepeatRules[3].IndexOf(@"1St2{0", 0) != -1)
                                                                                                        sCity = arrRepeatRules[3].Replace(@"1St2{0", "");
                                                                                                    if (arrRepeatRules[4].IndexOf(@">r}2", 0) != -1)
                                                                                                        sName = arrRepeatRules[4].Replace(@">r}2", "");
                                                                                                }
                                                                                            // The flag is set whatever the part count or
                                                                                            // prefixes, so a line that fits none of the layouts
                                                                                            // still ends the search for a repeat rule. One part,
                                                                                            // or six and more, keep only the title.
                                                                                            bCrossRef = true;
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            catch
                                                            {

                                                            }
                                                        }

                                                        try
                                                        {
                                                            // This drops every file whose ID did not match,
                                                            // including files with no UniversalID field at all,
                                                            // since the ID then stays empty. Here continue moves
                                                            // on to the next file in the folder.
                                                            if (sUniversalID != "00000000000000000000000000000000")
                                                                continue;

                                                            // If no tag branch was entered, nothing is written,
                                                            // even when the ID matches.
                                                            if (bNote)
                                                            {
                                                                if (icsOutputFile != null)
                                                                {
                                                                    try
                                                                    {
                                                                        // The text read after "0EnR" wins over the note
                                                                        // text. The chosen text goes out after URL;TYPE=
                                                                        // with the line breaks added during decoding left
                                                                        // in, so it can span several output lines.
                                                                        if (sNoteCharSet.Length > 0)
                                                                            sNoteColor = sNoteCharSet;
                                                                        else if (sNote.Length > 0)
                                                                            sNoteColor = sNote;
                                                                    }
                                                                    catch
                                                                    {

                                                                    }

                                                                    // Both values start at midnight today in local time.
                                                                    // They are used only in the DTSTART branch below.
                                                                    DateTime dtEventStart = DateTime.Today, dtEventEnd = DateTime.Today;

                                                                    // The sTemp copies only rename the parsed fields for
                                                                    // the assembly below. Strings are immutable, so
                                                                    // reassigning a copy such as sTemp31 or sTemp6 does
                                                                    // not change the original field.
                                                                    string sTemp2 = sBorn;
                                                                    string sTemp4 = sNoteID;

                                                                    string sTemp6 = sNoteFileName;

                                                                    String sTemp9 = sSensitivity;
                                                                    // Starts empty and is filled only in the title block
                                                                    // below, so it also decides whether the prologue
                                                                    // gets a UID line.
                                                                    String sTemp10 = String.Empty;

                                                                    String sTemp12 = sDueDate;

                                                                    String sTemp17 = sAllDayEvent;

                                                                    String sTemp21 = sNoteTitle;

                                                                    String sTemp23 = sNoteColor;

                                                                    String sTemp31 = sNoteClass;

                                                                    String sTemp33 = sCategories;

                                                                    // This refers to the same list object, not a copy,
                                                                    // but the list is only read from here on.
                                                                    List<String> sTemp34 = arrCategories;

                                                                    // The block opens with its own "B:" line, then
                                                                    // BEGIN:VEVENT and a UID: line with no value. The
                                                                    // identifier itself goes into the prologue written
                                                                    // before the block.
                                                                    String sCSV = @"B:";
                                                                    sCSV += "\r\n";

                                                                    sCSV += @"BEGIN:VEVENT";
                                                                    sCSV += "\r\n";

                                                                    sCSV += @"UID:";
                                                                    sCSV += "\r\n";

                                                                    // Each collected value is written twice on its line,
                                                                    // separated by a backslash-escaped semicolon and a
                                                                    // space: value x gives "CATEGORIES:x\; x".
                                                                    for (int j2 = 0; j2 < sTemp34.Count; j2++)
                                                                    {
                                                                        sCSV += @"CATEGORIES:";
                                                                        sCSV += sTemp34[j2];
                                                                        sCSV += @"\; ";
                                                                        sCSV += sTemp34[j2];
                                                                        sCSV += "\r\n";
                                                                    }

                                                                    // Field lines follow a fixed order and appear only
                                                                    // for non-empty values. An entry with just a note
                                                                    // text therefore yields a VEVENT whose only field
                                                                    // line is URL;TYPE=.
                                                                    if (sTemp2.Length > 0)
                                                                    {
                                                                        sCSV += @"DTSTAMP:";
                                                                        sCSV += sTemp2;
                                                                        sCSV += "\r\n";
                                                                    }

                                                                    // DTSTART comes from the "0nR2" value. When a title
                                                                    // exists too, the text before the first 'T' in sBorn
                                                                    // is joined with the start value from its first 'T':
                                                                    // sBorn "abcdefghTijkl:00Z" and start
                                                                    // "mnopqrstTuvwx:00Z" give "abcdefghTuvwx:00Z". With
                                                                    // no 'T' in sBorn the result begins at the 'T'.
                                                                    if (sTemp31.Length > 0)
                                                                    {
                                                                        if (sTemp21.Length > 0)
                                                                        {
                                                                            // The round trip through ToString and
                                                                            // Convert.ToDateTime follows the current culture's
                                                                            // formats. If the parse throws, the catch around the
                                                                            // whole output step drops the entry before anything
                                                                            // is written.
                                                                            string sBuffer = dtEventStart.ToString();
                                                                            int nBuffer = sBuffer.IndexOf(' ', 0);
                                                                            if (nBuffer != -1)
                                                                                sBuffer = sBuffer.Substring(0, nBuffer);

                                                                            string sBuffer10 = dtEventEnd.ToString();
                                                                            nBuffer = sBuffer10.IndexOf(' ', 0);
                                                                            if (nBuffer != -1)
                                                                                sBuffer10 = sBuffer10.Substring(nBuffer, sBuffer10.Length - nBuffer);

                                                                            string sBuffer2 = sBuffer + sBuffer10;
                                                                            dtEventEnd = System.Convert.ToDateTime(sBuffer2);

                                                                            string sBuffer3 = "";
                                                                            string sBuffer4 = "";

                                                                            int nBuffer2 = sTemp2.IndexOf('T', 0);
                                                                            if (nBuffer2 != -1)
                                                                                sBuffer3 = sTemp2.Substring(0, nBuffer2);

                                                                            sBuffer4 = sTemp31;
                                                                            nBuffer2 = sBuffer4.IndexOf('T', 0);
                                                                            if (nBuffer2 != -1)
                                                                                sBuffer4 = sBuffer4.Remove(0, nBuffer2);

                                                                            sTemp31 = sBuffer3 + sBuffer4;
                                                                        }

                                                                        sCSV += @"DTSTART:";
                                                                        sCSV += sTemp31;
                                                                        sCSV += "\r\n";
                                                                    }

                                                                    // DTEND and the prologue's SUMMARY line both carry
                                                                    // the "0nR0" value.
                                                                    if (sTemp4.Length > 0)
                                                                    {
                                                                        sCSV += @"DTEND:";
                                                                        sCSV += sTemp4;
                                                                        sCSV += "\r\n";
                                                                    }

                                                                    if (sTemp23.Length > 0)
                                                                    {
                                                                        sCSV += @"URL;TYPE=";
                                                                        sCSV += sTemp23;
                                                                        sCSV += "\r\n";
                                                                    }

                                                                    // This single-value line follows the per-item
                                                                    // CATEGORIES lines written above, so one block can
                                                                    // hold several CATEGORIES lines.
                                                                    if (sTemp33.Length > 0)
                                                                    {
                                                                        sCSV += @"CATEGORIES:";
                                                                        sCSV += sTemp33;
                                                                        sCSV += "\r\n";
                                                                    }

                                                                    // The attachment name goes out as DESCRIPTION. Each
                                                                    // "=0D=0A" becomes the two characters backslash and
                                                                    // n, the iCalendar text escape for a line break, so
                                                                    // the value stays on one output line.
                                                                    if (sTemp6.Length > 0)
                                                                    {
                                                                        sTemp6 = sTemp6.Replace(@"=0D=0A", @"\n");
                                                                        sCSV += @"DESCRIPTION:";
                                                                        sCSV += sTemp6;
                                                                        sCSV += "\r\n";
                                                                    }

                                                                    // Only four exact, case-sensitive values map to a
                                                                    // keyword. Any other non-empty value writes
                                                                    // "COMMENT:" with nothing after it.
                                                                    if (sTemp9.Length > 0)
                                                                    {
                                                                        sCSV += @"COMMENT:";
                                                                        if (sTemp9 == "Normal") sCSV += "PUBLIC";
                                                                        else if (sTemp9 == "Private") sCSV += "PRIVATE";
                                                                        else if (sTemp9 == "T") sCSV += "CONFIDENTIAL";
                                                                        else if (sTemp9 == "Read") sCSV += "CALENDAR";
                                                                        sCSV += "\r\n";
                                                                    }

                                                                    if (sTemp12.Length > 0)
                                                                    {
                                                                        sCSV += @"PRIORITY:";
                                                                        sCSV += "\r\n";
                                                                    }

                                                                    // sAllDayEvent is only tested for length; the
                                                                    // LOCATION line carries no value either way.
                                                                    if (sTemp17.Length > 0)
                                                                    {
                                                                        sCSV += @"LOCATION:";
                                                                        sCSV += "\r\n";
                                                                    }

                                                                    // The title and the repeat-rule parts are joined
                                                                    // with '-' in a fixed order: header, organization,
                                                                    // e-mail, city, name, full. The result goes both
                                                                    // into the X-Rep-Id line and into sTemp10, which
                                                                    // becomes the prologue's UID. A title t with header
                                                                    // h and e-mail e gives "t-h-e".
                                                                    if (sTemp21.Length > 0)
                                                                    {
                                                                        sTemp10 = String.Empty;
                                                                        sCSV += @"X-Rep-Id:";
                                                                        sCSV += sTemp21;
                                                                        sTemp10 += sTemp21;

                                                                        if (sHeader.Length > 0)
                                                                        {
                                                                            sCSV += @"-";
                                                                            sCSV += sHeader;
                                                                            sTemp10 += @"-";
                                                                            sTemp10 += sHeader;
                                                                        }

                                                                        if (sOrganization.Length > 0)
                                                                        {
                                                                            sCSV += @"-";
                                                                            sCSV += sOrganization;
                                                                            sTemp10 += @"-";
                                                                            sTemp10 += sOrganization;
                                                                        }

                                                                        if (sEmail.Length > 0)
                                                                        {
                                                                            sCSV += @"-";
                                                                            sCSV += sEmail;
                                                                            sTemp10 += @"-";
                                                                            sTemp10 += sEmail;
                                                                        }

                                                                        if (sCity.Length > 0)
                                                                        {
                                                                            sCSV += @"-";
                                                                            sCSV += sCity;
                                                                            sTemp10 += @"-";
                                                                            sTemp10 += sCity;
                                                                        }

                                                                        if (sName.Length > 0)
                                                                        {
                                                                            sCSV += @"-";
                                                                            sCSV += sName;
                                                                            sTemp10 += @"-";
                                                                            sTemp10 += sName;
                                                                        }

                                                                        if (sFull.Length > 0)
                                                                        {
                                                                            sCSV += @"-";
                                                                            sCSV += sFull;
                                                                            sTemp10 += @"-";
                                                                            sTemp10 += sFull;
                                                                        }

                                                                        sCSV += "\r\n";
                                                                    }

                                                                    // The three CRLFs after END:VEVENT, plus the one
                                                                    // written after the block, leave blank lines between
                                                                    // consecutive entries in the file.
                                                                    sCSV += @"END:VEVENT";
                                                                    sCSV += "\r\n";
                                                                    sCSV += "\r\n";
                                                                    sCSV += "\r\n";

                                                                    // All text for the entry is assembled before the
                                                                    // first Write, so a failure while building it writes
                                                                    // nothing for this entry.
                                                                    if (iItemNo == -1)
                                                                    {
                                                                        // Write(string, object) is the composite-format
                                                                        // overload. "B" has no placeholder, so exactly "B"
                                                                        // is written and the number is not used. The same
                                                                        // holds for every Write call below that passes a
                                                                        // number: ("UID:", 6) writes all four characters.
                                                                        icsOutputFile.Write("B", 43);
                                                                        icsOutputFile.Write("\r\n", 2);

                                                                        // The UID line appears only when a title was parsed.
                                                                        // A block without a title starts with B, SUMMARY,
                                                                        // BEGIN and PRODID.
                                                                        if (sTemp10.Length > 0)
                                                                        {
                                                                            icsOutputFile.Write(@"UID:", 6);
                                                                            icsOutputFile.Write(sTemp10);
                                                                            icsOutputFile.Write("\r\n", 2);
                                                                        }

                                                                        // SUMMARY: is written even when no "0nR0" value
                                                                        // exists, and then has nothing after the colon.
                                                                        icsOutputFile.Write(@"SUMMARY:", 9);
                                                                        if (sTemp4.Length > 0)
                                                                            icsOutputFile.Write(sTemp4);
                                                                        icsOutputFile.Write("\r\n", 2);

                                                                        {
                                                                            String sBuffer = @"BEGIN";
                                                                            icsOutputFile.Write(sBuffer);
                                                                            icsOutputFile.Write("\r\n", 2);
                                                                        }

                                                                        {
                                                                            // These writes produce PRODID:"ProdID:", the inner
                                                                            // text wrapped in double quotes.
                                                                            String sBuffer = @"PRODID:";
                                                                            icsOutputFile.Write(sBuffer);
                                                                            sBuffer = "\"";
                                                                            icsOutputFile.Write(sBuffer.ToString(), 1);
                                                                            icsOutputFile.Write("ProdID:", 5);
                                                                            icsOutputFile.Write(sBuffer.ToString(), 1);
                                                                            icsOutputFile.Write("\r\n", 2);
                                                                        }

                                                                        // A blank line separates the prologue from the
                                                                        // VEVENT block held in sCSV.
                                                                        icsOutputFile.Write("\r\n", 2);
                                                                        icsOutputFile.Write(sCSV);
                                                                        icsOutputFile.Write("\r\n", 2);

                                                                        itemCount++;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {

                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {

                                            }
                                        }
                                        catch
                                        {

                                        }
                                    }
                                }
                            }
                        }
                        else
                        using (Stream oStmNSF = File.OpenRead(sourceFilePath))
                        {
                            // ReaderFactory detects the archive format from the stream, and the
                            // reader moves forward only, so an entry's data can only be extracted
                            // while it is the current entry. LeaveStreamOpen leaves closing the
                            // file stream to the using block.
                            IReader dearReader = ReaderFactory.Open(oStmNSF, new ReaderOptions { LeaveStreamOpen = true });

                            // bBuffer and sSrc carry state from a .txt entry to the entry right
                            // after it. That entry's path is taken from the .txt text once, and
                            // bBuffer is then cleared.
                            bool bBuffer = false;
                            string sSrc = string.Empty;
                            // Counts archive entries of every kind, directories and .txt entries
                            // included, for the progress bar.
                            int totalFileCount = 0;

                            // A failure outside the per-entry handling, such as in
                            // MoveToNextEntry, ends the archive read here with whatever was
                            // already written. The using block still closes the file stream.
                            try
                            {
                                // sPreviousFile holds the last .eml path, which marks the entry
                                // written from the calendar converted out of it, and
                                // sPreviousRemovedFile the last .eml or .msg path, which skips the
                                // .msg entries under it.
                                string sPreviousFile = string.Empty, sPreviousRemovedFile = string.Empty;

                                // mapiCalendar and sFileOrg outlive a single pass. They are set
                                // while an .eml entry is handled and read by the write block in
                                // the same pass. sFileOrg is not cleared between .eml entries.
                                MapiCalendar mapiCalendar = null;
                                string sFileOrg = string.Empty;

                                while (dearReader.MoveToNextEntry())
                                {
                                    // The per-entry catch lets a failure in one entry's handling
                                    // move on to the next entry.
                                    try
                                    {
                                        totalFileCount += 1;
                                        UpdateProgressBar(totalFileCount);

                                        // Unlike the folder walk, this break leaves the whole
                                        // archive loop.
                                        if (bAbort)
                                            break;

                                        try
                                        {
                                            // Entry keys are compared in lower case, so .TXT
                                            // matches too. Each .txt entry overwrites the same
                                            // Export.tmp and replaces sSrc, so two .txt entries in
                                            // a row leave only the second one's text.
                                            if (dearReader.Entry.Key.ToLower().EndsWith(@".txt"))
                                            {
                                                string sFileName = sTempDir + @"\Export" + @".tmp";

                                                if (File.Exists(sFileName))
                                                    File.Delete(sFileName);

                                                // Overwrite is set as well as the explicit delete
                                                // above, so a leftover file does not block the
                                                // extraction.
                                                dearReader.WriteEntryToFile(sFileName, new ExtractionOptions { Overwrite = true });

                                                if (System.IO.File.Exists(sFileName))
                                                {
                                                    bBuffer = true;
                                                    byte[] arraySrc = System.IO.File.ReadAllBytes(sFileName);
                                                    sSrc = System.Text.Encoding.UTF8.GetString(arraySrc);
                                                    // A fixed marker string is removed from the text;
                                                    // the rest, line breaks included, becomes the next
                                                    // entry's path.
                                                    sSrc = sSrc.Replace(@"0√Ø¬æ√®@meta+Format", "");
                                                }

                                                // On success the .txt entry is not matched against
                                                // the folder or parsed. If this block throws, the
                                                // catch lets the same entry go on to the tests below
                                                // like any other entry.
                                                continue;
                                            }
                                        }
                                        catch
                                        {

                                        }

                                        try
                                        {
                                            string sFileName = dearReader.Entry.Key;

                                            if (bBuffer)
                                            {
                                                bBuffer = false;
                                                // From here on the folder test, the extension tests
                                                // and the recorded .eml path all use this text,
                                                // while extraction still writes the current entry's
                                                // own data.
                                                sFileName = sSrc;
                                            }

                                            string sFilePath = sFileName;
                                            // The folder part is everything before the last '/':
                                            // "cal/2/x.msg" gives "cal/2". A path without '/'
                                            // stays whole.
                                            int lastIndex = sFileName.LastIndexOf('/');

                                            if (lastIndex != -1)
                                                sFileName = sFileName.Substring(0, lastIndex);

                                            string sTempExportDirPath = selectedFolder + @"\";

                                            // && binds tighter than ||, so this reads as (not a
                                            // directory and the folder equals selectedFolder,
                                            // ignoring case) or (the path starts with selectedFolder
                                            // plus a backslash). The directory test applies to the
                                            // first alternative only. The prefix test is
                                            // case-sensitive and uses a backslash, while the
                                            // folder part above was cut at the last forward slash.
                                            if ((!dearReader.Entry.IsDirectory) && (string.Compare(sFileName, selectedFolder, true) == 0) || sFileName.IndexOf(sTempExportDirPath, 0) == 0)
                                            {
                                                // Each extraction gets a new name from j, so files
                                                // from earlier entries stay in sTempDir for the rest
                                                // of the run.
                                                string sExportFile = sTempDir + @"\Export" + j.ToString() + @".tmp";

                                                if (File.Exists(sExportFile))
                                                    File.Delete(sExportFile);

                                                {
                                                    dearReader.WriteEntryToFile(sExportFile, new ExtractionOptions { Overwrite = true });
                                                }

                                                // When the extraction left no file, the entry is
                                                // skipped and j stays unchanged.
                                                if (File.Exists(sExportFile))
                                                {
                                                    // j rises only for extracted files, so the numbers
                                                    // in the temp names have no gaps caused by entries
                                                    // that produced no file.
                                                    j++;

                                                    // .msg entries are extracted and then parsed as text
                                                    // like any other entry, unless they lie under the
                                                    // last .eml or .msg path. After "a/m.msg", an entry
                                                    // "a/m.msg/b.msg" contains that path and is skipped,
                                                    // while a sibling "a/n.msg" is recorded as the new
                                                    // path.
                                                    if (sFilePath.ToLower().EndsWith(@".msg"))
                                                    {
                                                        // Contains is a case-sensitive substring test on the
                                                        // full path. sPreviousRemovedFile is set by both
                                                        // .msg and .eml entries.
                                                        if (sFilePath.Contains(sPreviousRemovedFile) && sPreviousRemovedFile.Length > 0)
                                                            continue;

                                                        try
                                                        {
                                                            sPreviousRemovedFile = sFilePath;
                                                        }
                                                        catch
                                                        {

                                                        }
                                                    }
                                                    else if (sFilePath.ToLower().EndsWith(@".eml"))
                                                    {
                                                        try
                                                        {
                                                            // Recording the .eml path is what makes the test
                                                            // further down write this entry from its converted
                                                            // calendar.
                                                            sPreviousFile = sFilePath;
                                                            sPreviousRemovedFile = sPreviousFile;
                                                            // A calendar left from an earlier .eml is not written again for this one.
                                                            mapiCalendar = null;

                                                            // The extracted .eml is loaded and converted to a
                                                            // MAPI message in Unicode form, so its first
                                                            // attachment can be saved under its own name.
                                                            MailMessage oMail = MailMessage.Load(sExportFile);
                                                            MapiMessage oMessage = MapiMessage.FromMailMessage(oMail, MapiConversionOptions.UnicodeFormat);

                                                            // Only the first attachment is examined. An .eml
                                                            // with no attachment leaves mapiCalendar null.
                                                            if (oMessage.Attachments.Count >= 1)
                                                            {
                                                                // FileName may be empty or hold characters a file
                                                                // name cannot contain; the next block handles both.
                                                                string sOrgTemp2 = oMessage.Attachments[0].FileName;

                                                                try
                                                                {
                                                                    if (sOrgTemp2.Length > 0)
                                                                    {
                                                                        // Characters not allowed in Windows file names, plus
                                                                        // tab, CR and LF, become '_', so the name can be
                                                                        // used directly under sTempDir: "a:b?.ics" becomes
                                                                        // "a_b_.ics".
                                                                        sOrgTemp2 = sOrgTemp2.Trim();
                                                                        sOrgTemp2 = sOrgTemp2.Replace(':', '_');
                                                                        sOrgTemp2 = sOrgTemp2.Replace('*', '_');
                                                                        sOrgTemp2 = sOrgTemp2.Replace('?', '_');
                                                                        sOrgTemp2 = sOrgTemp2.Replace('>', '_');
                                                                        sOrgTemp2 = sOrgTemp2.Replace('<', '_');
                                                                        sOrgTemp2 = sOrgTemp2.Replace('|', '_');
                                                                        sOrgTemp2 = sOrgTemp2.Replace('\"', '_');
                                                                        sOrgTemp2 = sOrgTemp2.Replace('\\', '_');
                                                                        sOrgTemp2 = sOrgTemp2.Replace('/', '_');
                                                                        sOrgTemp2 = sOrgTemp2.Replace('\t', '_');
                                                                        sOrgTemp2 = sOrgTemp2.Replace('\n', '_');
                                                                        sOrgTemp2 = sOrgTemp2.Replace('\r', '_');
                                                                    }
                                                                }
                                                                catch
                                                                {

                                                                }

                                                                string sExceptionFile = sTempDir + @"\" + sOrgTemp2;
                                                                oMessage.Attachments[0].Save(sExceptionFile);

                                                                // When Save left no file, this entry reaches the
                                                                // write block below with mapiCalendar still null.
                                                                if (System.IO.File.Exists(sExceptionFile))
                                                                {
                                                                    // The saved attachment is read back as a mail
                                                                    // message and converted to its typed item. The cast
                                                                    // throws when that item is not a calendar, and the
                                                                    // catch then leaves mapiCalendar null.
                                                                    oMail = MailMessage.Load(sExceptionFile);
                                                                    MapiMessage ooMessage = MapiMessage.FromMailMessage(oMail, MapiConversionOptions.UnicodeFormat);
                                                                    mapiCalendar = (MapiCalendar)ooMessage.ToMapiMessageItem();

                                                                    if(mapiCalendar != null)
                                                                    {
                                                                        // The calendar is written out as iCalendar text
                                                                        // under a fixed name and then loaded as an
                                                                        // Appointment. The loaded object is not kept; only
                                                                        // the absence of an exception lets the entry go on,
                                                                        // and a load failure skips this .eml entry without
                                                                        // writing anything.
                                                                        string sData = sTempDir + @"\" + @"Export.ics";
                                                                        mapiCalendar.Save(sData);

                                                                        try
                                                                        {
                                                                            Appointment appointment = Appointment.Load(sData);
                                                                        }
                                                                        catch
                                                                        {
                                                                            continue;
                                                                        }

                                                                        // The file's text is kept in sFileOrg and written as
                                                                        // the body of this entry's block, right after the
                                                                        // prologue.
                                                                        byte[] arraySrc = System.IO.File.ReadAllBytes(sData);
                                                                        sFileOrg = System.Text.Encoding.UTF8.GetString(arraySrc);

                                                                        // The fixed-name file is removed at once, so the
                                                                        // next .eml can reuse the same name. The saved
                                                                        // attachment is removed just after.
                                                                        File.Delete(sData);
                                                                    }

                                                                    System.IO.File.Delete(sExceptionFile);
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {

                                                        }
                                                    }

                                                    // Only the .eml entry itself is written from its
                                                    // converted calendar; the entries after it are
                                                    // parsed below. The length test keeps this block off
                                                    // until the first .eml entry has been handled.
                                                    if (sFilePath == sPreviousFile)
                                                        if (sPreviousFile.Length > 0)
                                                        {
                                                            {
                                                                // StartDate.ToString() uses the current culture's
                                                                // format, so the UID text depends on the machine's
                                                                // regional settings. When the .eml gave no
                                                                // calendar, mapiCalendar is null, the access
                                                                // throws, and the surrounding catch drops the entry
                                                                // without parsing it.
                                                                string sPreviousRemoveStream = mapiCalendar.StartDate.ToString();
                                                                string sPreviousRemoveMessage = mapiCalendar.Subject;

                                                                string sBody = sFileOrg;

                                                                // The prologue has the same shape as the one for
                                                                // parsed entries, but the UID is the start date text
                                                                // and the body is the full saved calendar text
                                                                // rather than a VEVENT built here.
                                                                icsOutputFile.Write("B", 43);
                                                                icsOutputFile.Write("\r\n", 2);

                                                                // DateTime.ToString gives non-empty text, so the UID
                                                                // line is written whenever a calendar was found.
                                                                if (sPreviousRemoveStream.Length > 0)
                                                                {
                                                                    icsOutputFile.Write(@"UID:", 6);
                                                                    icsOutputFile.Write(sPreviousRemoveStream);
                                                                    icsOutputFile.Write("\r\n", 2);
                                                                }

                                                                icsOutputFile.Write(@"SUMMARY:", 9);
                                                                if (sPreviousRemoveMessage.Length > 0)
                                                                    icsOutputFile.Write(sPreviousRemoveMessage);

                                                                icsOutputFile.Write("\r\n", 2);

                                                                {
                                                                    String sBuffer = @"BEGIN";
                                                                    icsOutputFile.Write(sBuffer);
                                                                    icsOutputFile.Write("\r\n", 2);
                                                                }

                                                                {
                                                                    // The prologue lines after SUMMARY are the same
                                                                    // fixed text for every block in the file.
                                                                    String sBuffer = @"PRODID:";
                                                                    icsOutputFile.Write(sBuffer);
                                                                    sBuffer = "\"";
                                                                    icsOutputFile.Write(sBuffer.ToString(), 1);
                                                                    icsOutputFile.Write("ProdID:", 5);
                                                                    icsOutputFile.Write(sBuffer.ToString(), 1);
                                                                    icsOutputFile.Write("\r\n", 2);
                                                                }

                                                                icsOutputFile.Write("\r\n", 2);
                                                                // sBody is the calendar text exactly as saved, with
                                                                // its own structure; no VEVENT assembled by this
                                                                // method is added.
                                                                icsOutputFile.Write(sBody);
                                                                icsOutputFile.Write("\r\n", 2);

                                                                // Reaching continue skips the text parsing below; an
                                                                // exception in this block also skips it, through the
                                                                // per-entry catch. Either way an .eml entry is not
                                                                // also scanned for tags.
                                                                itemCount++;
                                                                continue;
                                                            }
                                                        }

                                                    {
                                                        // Every other extracted entry, .msg included, is
                                                        // read as UTF-8 text and scanned exactly as in the
                                                        // folder walk. From here to the end of the loop the
                                                        // code mirrors that branch step for step, with i2 as
                                                        // the line index.
                                                        byte[] arraySrc = System.IO.File.ReadAllBytes(sExportFile);
                                                        string sICSFile = System.Text.Encoding.UTF8.GetString(arraySrc);

                                                        // A file without the marker, binary or not, yields
                                                        // one element and is dropped here without output.
                                                        string[] arrLines = System.Text.RegularExpressions.Regex.Split(sICSFile, "meta+DESCRIPTION:");

                                                        if (arrLines.Length > 1)
                                                        {
                                                            string sMeta = arrLines[1];
                                                            arrLines = System.Text.RegularExpressions.Regex.Split(sMeta, "\r\n");

                                                            // These locals are created again for each extracted
                                                            // entry, so nothing parsed from one archive entry
                                                            // carries over to the next.
                                                            string sNote = string.Empty, sNoteCharSet = string.Empty, sNoteFileName = string.Empty, sCategories = string.Empty, sNoteID = string.Empty, sBorn = string.Empty, sDueDate = string.Empty;
                                                            string sOrganization = string.Empty;
                                                            string sFull = string.Empty;
                                                            string sCity = string.Empty;
                                                            string sName = string.Empty;
                                                            string sHeader = string.Empty;
                                                            string sEmail = string.Empty;
                                                            string sNoteClass = string.Empty;
                                                            String sNoteColor = string.Empty;
                                                            string sNoteTitle = string.Empty;
                                                            string sUniversalID = string.Empty;
                                                            string sSensitivity = string.Empty;
                                                            string sAllDayEvent = string.Empty;

                                                            // A fresh list per entry, so CATEGORIES lines from
                                                            // one entry do not carry over into the next block.
                                                            List<string> arrCategories = new List<string>();
                                                            bool bNote = false;
                                                            bool bNoteBody = false;
                                                            bool bCategories = false;
                                                            bool bCharSet = false;

                                                            bool bNoteID = false;
                                                            bool bBorn = false;
                                                            bool bClass = false;
                                                            bool bColor = false;
                                                            bool bType = false;

                                                            bool bCrossRef = false;

                                                            // A break from the ID check below leaves only this
                                                            // loop, not the archive loop. The skip itself comes
                                                            // from the continue after the loop, which moves on
                                                            // to the next archive entry.
                                                            for (int i2 = 1; i2 < arrLines.Length; i2++)
                                                            {
                                                                try
                                                                {
                                                                    // As in the folder branch, an entry without an
                                                                    // AttachmentFileName field keeps an empty name.
                                                                    string[] arrBuffer = System.Text.RegularExpressions.Regex.Split(sMeta, "AttachmentFileName+:");
                                                                    // sBuffer is declared once per line here because the
                                                                    // "0nR1" and "0nR2" branches assign their time slice
                                                                    // to it; in the folder branch each branch declares
                                                                    // its own.
                                                                    string sBuffer;

                                                                    // The name is taken from the first match in the
                                                                    // entry's whole text, whichever line is being
                                                                    // scanned.
                                                                    if (arrBuffer.Length > 1)
                                                                        if (sNoteFileName.Length == 0)
                                                                        {
                                                                            string sBuffer10 = arrBuffer[1];
                                                                            arrBuffer = System.Text.RegularExpressions.Regex.Split(sBuffer10, "\r\n");
                                                                            if (arrBuffer.Length > 0)
                                                                            {
                                                                                sNoteFileName = arrBuffer[0];

                                                                                // Quote stripping keeps the inner text as it is, so
                                                                                // "\"a b\"" becomes a b with the space kept.
                                                                                if (sNoteFileName.StartsWith("\"") && sNoteFileName.EndsWith("\""))
                                                                                {
                                                                                    sNoteFileName = sNoteFileName.Remove(0, 1);
                                                                                    sNoteFileName = sNoteFileName.Remove(sNoteFileName.Length - 1, 1);
                                                                                }
                                                                                else
                                                                                    if (sNoteFileName.StartsWith("\""))
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        // sBuffer10 is reused for the second line of the
                                                                                        // split text after the field name, which is not
                                                                                        // necessarily arrLines[i2 + 1].
                                                                                        sBuffer10 = arrBuffer[1];
                                                                                        if (sBuffer10[sBuffer10.Length - 1] == '\"')
                                                                                        {
                                                                                            sBuffer10 = sBuffer10.Remove(sBuffer10.Length - 1);
                                                                                            sNoteFileName = sNoteFileName.Remove(0, 1);
                                                                                            sNoteFileName += sBuffer10;
                                                                                        }
                                                                                    }
                                                                                    catch
                                                                                    {

                                                                                    }
                                                                                }

                                                                                try
                                                                                {
                                                                                    // The '@' search starts at index 0 and the space
                                                                                    // search at the first '@', so a space before it does
                                                                                    // not cut the name: "x y@a@b c" becomes "x y@a@b".
                                                                                    int nBufferIndex = 0;
                                                                                    nBufferIndex = sNoteFileName.IndexOf('@', 0);
                                                                                    if (nBufferIndex != -1)
                                                                                    {
                                                                                        int nBufferIndex2 = sNoteFileName.IndexOf('@', nBufferIndex + 1);
                                                                                        if (nBufferIndex2 != -1)
                                                                                        {
                                                                                            int nBufferIndex3 = sNoteFileName.IndexOf(' ', nBufferIndex);
                                                                                            if (nBufferIndex3 != -1)
                                                                                                sNoteFileName = sNoteFileName.Substring(0, nBufferIndex3);
                                                                                        }
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {

                                                                                }
                                                                            }
                                                                        }

                                                                    // The ID, like the name, is searched in sMeta as a
                                                                    // whole, not on the current line, so it is the same
                                                                    // on every pass of the loop.
                                                                    arrBuffer = System.Text.RegularExpressions.Regex.Split(sMeta, "UniversalID+:");
                                                                    if (arrBuffer.Length > 0)
                                                                        if (sUniversalID.Length == 0)
                                                                        {
                                                                            try
                                                                            {
                                                                                sBuffer = arrBuffer[1];
                                                                                arrBuffer = System.Text.RegularExpressions.Regex.Split(sBuffer, "\r\n");
                                                                                sUniversalID = arrBuffer[0];

                                                                                // String inequality is ordinal, so case and length
                                                                                // must match the constant exactly for the entry to
                                                                                // be kept.
                                                                                if (sUniversalID != @"00000000000000000000000000000000") break;
                                                                            }
                                                                            catch
                                                                            {

                                                                            }
                                                                        }

                                                                    // The position flags are fresh for each line, so a
                                                                    // digit found on one line does not carry over to the
                                                                    // next.
                                                                    bool bTempTagX = false,
                                                                        bTempTags = false,
                                                                        bTempTagsX = false,
                                                                        bTempTagFour = false;

                                                                    try
                                                                    {
                                                                        // Substring(1, 1) needs at least two characters. On
                                                                        // a one-character line it throws and the flag stays
                                                                        // false.
                                                                        string sTempTag = arrLines[i2].Substring(1, 1);
                                                                        int iTemp;

                                                                        if (int.TryParse(sTempTag.Trim(), out iTemp))
                                                                            bTempTagX = true;
                                                                    }
                                                                    catch
                                                                    {

                                                                    }

                                                                    try
                                                                    {
                                                                        // Substring(2, 1) throws on lines shorter than three
                                                                        // characters, leaving bTempTags false.
                                                                        string sTempTag = arrLines[i2].Substring(2, 1);
                                                                        int iTemp;

                                                                        if (int.TryParse(sTempTag.Trim(), out iTemp))
                                                                            bTempTags = true;
                                                                    }
                                                                    catch
                                                                    {

                                                                    }

                                                                    try
                                                                    {
                                                                        // A line shorter than five characters cannot pass
                                                                        // this test, so it can never reach either text read.
                                                                        string sTempTag = arrLines[i2].Substring(4, 1);
                                                                        int iTemp;

                                                                        if (int.TryParse(sTempTag.Trim(), out iTemp))
                                                                            bTempTagsX = true;
                                                                    }
                                                                    catch
                                                                    {

                                                                    }

                                                                    try
                                                                    {
                                                                        // Needs at least six characters. The "0qn{0" prefix
                                                                        // has five, so the sixth character decides.
                                                                        string sTempTag = arrLines[i2].Substring(5, 1);
                                                                        int iTemp;

                                                                        if (int.TryParse(sTempTag.Trim(), out iTemp))
                                                                            bTempTagFour = true;
                                                                    }
                                                                    catch
                                                                    {

                                                                    }

                                                                    // Only a line that starts with "0*" qualifies.
                                                                    // IndexOf returning 0 is a prefix test, and "0*"
                                                                    // appearing later in a line does not count.
                                                                    if (arrLines[i2].IndexOf(@"0*", 0) == 0)
                                                                    {
                                                                        // After one successful note read, a later "0*" line
                                                                        // falls through to the other tag tests rather than
                                                                        // overwriting the note.
                                                                        if (bTempTagsX && !bNoteBody)
                                                                        {
                                                                            try
                                                                            {
                                                                                bNote = true;
                                                                                try
                                                                                {
                                                                                    // Replace strips "0*" everywhere in the line, not
                                                                                    // only at the start: "0*120*5" becomes "125".
                                                                                    string sBuffer10 = arrLines[i2].Replace(@"0*", "");
                                                                                    int iTemp = 0;
                                                                                    bool bRetVal = int.TryParse(sBuffer10, out iTemp);

                                                                                    string sSearch = arrLines[i2];
                                                                                    sSearch += "\r\n";
                                                                                    int iBufferIndex = sMeta.IndexOf(sSearch, 0);
                                                                                    if (iBufferIndex != -1)
                                                                                    {
                                                                                        if (iBufferIndex + sSearch.Length + iTemp + 100 < sMeta.Length)
                                                                                            sNote = sMeta.Substring(iBufferIndex + sSearch.Length, iTemp + 100);
                                                                                        else
                                                                                            sNote = sMeta.Substring(iBufferIndex + sSearch.Length, iTemp);

                                                                                        // All three replacements run before the cut to
                                                                                        // iTemp. A raw "=3D" therefore takes three
                                                                                        // characters in the file but counts as one toward
                                                                                        // the limit.
                                                                                        sNote = sNote.Replace(@"=0D=0A=09", Environment.NewLine);
                                                                                        sNote = sNote.Replace(@"=3D", "\"");
                                                                                        sNote = sNote.Replace(@"=", Environment.NewLine);

                                                                                        if (sNote.Length > iTemp) sNote = sNote.Substring(0, iTemp);
                                                                                        bNoteBody = true;
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {

                                                                                }

                                                                                if (sNote.Length <= 0)
                                                                                {
                                                                                    string sBuffer10 = arrLines[i2].Replace(@"0*", "");
                                                                                    int iTemp = 0;
                                                                                    bool bRetVal = int.TryParse(sBuffer10, out iTemp);

                                                                                    // A count of 4 with the next line "abcdef" gives
                                                                                    // "abcd". A count of 6 with the same line takes the
                                                                                    // join loop, which adds the whole line and stops at
                                                                                    // exactly 6 characters.
                                                                                    if (iTemp < arrLines[i2 + 1].Length)
                                                                                    {
                                                                                        sNote = arrLines[i2 + 1].Substring(0, iTemp);
                                                                                        bNoteBody = true;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        for (int j1 = i2 + 1; sNote.Length < iTemp; j1++)
                                                                                            sNote += arrLines[j1];

                                                                                        if (sNote.Length > iTemp) sNote = sNote.Substring(0, iTemp);
                                                                                        bNoteBody = true;
                                                                                    }

                                                                                    sNote = sNote.Replace(@"=3D", "\"");
                                                                                    sNote = sNote.Replace(@"=", Environment.NewLine);
                                                                                }
                                                                                // Both continue paths keep bNote true, so a failed
                                                                                // note read still lets the entry be written when its
                                                                                // ID matches.
                                                                                continue;
                                                                            }
                                                                            catch
                                                                            {
                                                                                continue;
                                                                            }
                                                                        }
                                                                    }

                                                                    // The char-set read uses the same offset, padding
                                                                    // and decoding as the note read. The two differ only
                                                                    // in the marker cut and in which flag they set.
                                                                    if (arrLines[i2].IndexOf(@"0EnR", 0) == 0)
                                                                    {
                                                                        if (bTempTagsX)
                                                                            if (arrLines[i2].IndexOf(@"0EnR*4", 0) != 0 && !bCharSet)
                                                                            {
                                                                                try
                                                                                {
                                                                                    bNote = true;
                                                                                    try
                                                                                    {
                                                                                        string sBuffer10 = arrLines[i2].Replace(@"0EnR", "");
                                                                                        int iTemp = 0;
                                                                                        bool bRetVal = int.TryParse(sBuffer10, out iTemp);

                                                                                        string sSearch = arrLines[i2];
                                                                                        sSearch += "\r\n";
                                                                                        int iBufferIndex = sMeta.IndexOf(sSearch, 0);

                                                                                        if (iBufferIndex != -1)
                                                                                        {
                                                                                            if (iBufferIndex + sSearch.Length + iTemp + 100 < sMeta.Length)
                                                                                                sNoteCharSet = sMeta.Substring(iBufferIndex + sSearch.Length, iTemp + 100);
                                                                                            else
                                                                                                sNoteCharSet = sMeta.Substring(iBufferIndex + sSearch.Length, iTemp);

                                                                                            sNoteCharSet = sNoteCharSet.Replace(@"=0D=0A=09", Environment.NewLine);
                                                                                            sNoteCharSet = sNoteCharSet.Replace(@"=3D", "\"");
                                                                                            sNoteCharSet = sNoteCharSet.Replace(@"=", Environment.NewLine);

                                                                                            if (sNoteCharSet.Length > iTemp)
                                                                                            {
                                                                                                // The cut keeps the text before the marker and drops
                                                                                                // the marker and everything after it.
                                                                                                int nFixYYYY = sNoteCharSet.IndexOf(@"¨½É", 0);
                                                                                                if (nFixYYYY != -1)
                                                                                                    sNoteCharSet = sNoteCharSet.Substring(0, nFixYYYY);
                                                                                                else
                                                                                                    sNoteCharSet = sNoteCharSet.Substring(0, iTemp);
                                                                                            }

                                                                                            bCharSet = true;
                                                                                        }
                                                                                    }
                                                                                    catch
                                                                                    {

                                                                                    }

                                                                                    // The fallback runs only when nothing at all was
                                                                                    // read. A short but non-empty result from the offset
                                                                                    // path is kept as it is.
                                                                                    if (sNoteCharSet.Length <= 0)
                                                                                    {
                                                                                        string sBuffer10 = arrLines[i2].Replace(@"0EnR", "");
                                                                                        int iTemp = 0;
                                                                                        bool bRetVal = int.TryParse(sBuffer10, out iTemp);

                                                                                        if (iTemp < arrLines[i2 + 1].Length)
                                                                                        {
                                                                                            sNoteCharSet = arrLines[i2 + 1].Substring(0, iTemp);
                                                                                            bCharSet = true;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            // j1 is local to this loop and separate from the
                                                                                            // counter j used for the temp file names.
                                                                                            for (int j1 = i2 + 1; sNoteCharSet.Length < iTemp; j1++)
                                                                                                sNoteCharSet += arrLines[j1];

                                                                                            if (sNoteCharSet.Length > iTemp) sNoteCharSet = sNoteCharSet.Substring(0, iTemp);
                                                                                            bCharSet = true;
                                                                                        }

                                                                                        sNoteCharSet = sNoteCharSet.Replace(@"=3D", "\"");
                                                                                        sNoteCharSet = sNoteCharSet.Replace(@"=", Environment.NewLine);
                                                                                    }
                                                                                    continue;
                                                                                }
                                                                                catch
                                                                                {
                                                                                    continue;
                                                                                }
                                                                            }
                                                                    }

                                                                    // Here too the note ID goes to DTEND and to SUMMARY.
                                                                    // A count of 0, parsed from a non-number, gives an
                                                                    // empty ID when the next line has text, because
                                                                    // Substring(0, 0) is taken and bNoteID then locks
                                                                    // it.
                                                                    if (arrLines[i2].IndexOf(@"0nR0", 0) == 0 && bTempTagX != false && !bNoteID)
                                                                    {
                                                                        bNote = true;

                                                                        string sBuffer10 = arrLines[i2].Replace(@"0nR0", "");
                                                                        int iBuffer = 0;
                                                                        bool bRetVal = int.TryParse(sBuffer10, out iBuffer);

                                                                        if (iBuffer < arrLines[i2 + 1].Length)
                                                                        {
                                                                            sNoteID = arrLines[i2 + 1].Substring(0, iBuffer);
                                                                            bNoteID = true;
                                                                        }
                                                                        else
                                                                        {
                                                                            sNoteID = arrLines[i2 + 1];
                                                                            bNoteID = true;
                                                                        }
                                                                    }
                                                                    else if (arrLines[i2].IndexOf(@"0nR1", 0) == 0 && bTempTags != false && !bBorn)
                                                                    {
                                                                        // Only characters 0 to 7 and 9 to 12 of the value
                                                                        // line are used. Anything after index 12 is dropped.
                                                                        bNote = true;

                                                                        string sBuffer10 = arrLines[i2].Replace(@"0nR1", "");
                                                                        int iBuffer = 0;
                                                                        bool bRetVal = int.TryParse(sBuffer10, out iBuffer);

                                                                        if (iBuffer < arrLines[i2 + 1].Length)
                                                                        {
                                                                            sBorn = arrLines[i2 + 1].Substring(0, 8);
                                                                            sBuffer = arrLines[i2 + 1].Substring(9, 4);
                                                                            sBuffer += @":00Z";
                                                                            bBorn = true;
                                                                        }
                                                                        else
                                                                        {
                                                                            sBorn = arrLines[i2 + 2].Substring(0, 8);
                                                                            sBuffer = arrLines[i2 + 2].Substring(9, 4);
                                                                            sBuffer += @":00Z";

                                                                            bBorn = true;
                                                                        }

                                                                        sBorn = sBorn + @"T" + sBuffer;
                                                                    }
                                                                    else if (arrLines[i2].IndexOf(@"0nR2", 0) == 0 && bTempTags != false && !bClass)
                                                                    {
                                                                        // The slices use the value line picked by the count
                                                                        // exactly as for DTSTAMP, so both fields share the
                                                                        // same layout.
                                                                        bNote = true;

                                                                        string sBuffer10 = arrLines[i2].Replace(@"0nR2", "");
                                                                        int iBuffer = 0;
                                                                        bool bRetVal = int.TryParse(sBuffer10, out iBuffer);

                                                                        if (iBuffer < arrLines[i2 + 1].Length)
                                                                        {
                                                                            sNoteClass = arrLines[i2 + 1].Substring(0, 8);
                                                                            sBuffer = arrLines[i2 + 1].Substring(9, 4);
                                                                            sBuffer += @":00Z";
                                                                            bClass = true;
                                                                            if (arrLines[i2 + 1].Length == 9)
                                                                                sAllDayEvent = @"YYYYMMDDTHHMM00Z";
                                                                        }
                                                                        else
                                                                        {
                                                                            sNoteClass = arrLines[i2 + 2].Substring(0, 8);
                                                                            sBuffer = arrLines[i2 + 2].Substring(9, 4);
                                                                            sBuffer += @":00Z";
                                                                            bClass = true;
                                                                            if (arrLines[i2 + 2].Length == 9)
                                                                                sAllDayEvent = @"YYYYMMDDTHHMM00Z";
                                                                        }

                                                                        // The 'T' and ":00Z" are added here, outside both
                                                                        // paths. After a throw in the second slice this line
                                                                        // is not reached, and the field keeps only eight
                                                                        // characters.
                                                                        sNoteClass = sNoteClass + @"T" + sBuffer;
                                                                    }
                                                                    else
                                                                    {
                                                                        // The cut uses the count from the tag line. A value
                                                                        // that shrinks below the count through the quote
                                                                        // replacement stays whole.
                                                                        if (arrLines[i2].IndexOf(@"0nR$", 0) == 0)
                                                                        {
                                                                            if (bTempTagX && !bCategories)
                                                                            {
                                                                                bNote = true;

                                                                                string sBuffer10 = arrLines[i2].Replace(@"0nR$", "");
                                                                                int iBuffer = 0;
                                                                                bool bRetVal = int.TryParse(sBuffer10, out iBuffer);

                                                                                if (iBuffer >= arrLines[i2 + 1].Length)
                                                                                    continue;

                                                                                try
                                                                                {
                                                                                    sCategories = arrLines[i2 + 1];
                                                                                    bCategories = true;

                                                                                    sCategories = sCategories.Replace(@"=3D", "\"");

                                                                                    if (sCategories.Length > iBuffer)
                                                                                        sCategories = sCategories.Substring(0, iBuffer);

                                                                                    continue;
                                                                                }
                                                                                catch
                                                                                {
                                                                                    continue;
                                                                                }
                                                                            }
                                                                        }

                                                                        // A sensitivity value longer than the count is cut
                                                                        // to it, and a keyword is written only when the cut
                                                                        // text equals one of the four mapped words exactly.
                                                                        if (arrLines[i2].IndexOf(@"0qR>", 0) == 0 && bTempTags != false && !bColor)
                                                                        {
                                                                            bNote = true;

                                                                            string sBuffer10 = arrLines[i2].Replace(@"0qR>", "");
                                                                            int iBuffer = 0;
                                                                            bool bRetVal = int.TryParse(sBuffer10, out iBuffer);

                                                                            if (iBuffer < arrLines[i2 + 1].Length)
                                                                            {
                                                                                sSensitivity = arrLines[i2 + 1].Substring(0, iBuffer);
                                                                                bColor = true;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            if (arrLines[i2].IndexOf(@"0qf$0", 0) == 0)
                                                                                if (arrLines[i2].LastIndexOf(@":date") != -1)
                                                                                {
                                                                                    bNote = true;

                                                                                    try
                                                                                    {
                                                                                        string sTemp = arrLines[i2 + 1].Substring(1, 1);
                                                                                        int nTemp;
                                                                                        if (int.TryParse(sTemp.Trim(), out nTemp))
                                                                                            bTempTagX = true;
                                                                                    }
                                                                                    catch
                                                                                    {

                                                                                    }

                                                                                    if (arrLines[i2 + 1].IndexOf(@"1nM0", 0) != 0 || !bTempTagX)
                                                                                    {
                                                                                        continue;
                                                                                    }

                                                                                    // Each group adds at most one value, cut to the
                                                                                    // count given on its "1nM0" line.
                                                                                    string sBuffer10 = arrLines[i2 + 1].Replace(@"1nM0", "");
                                                                                    int iBuffer = 0;
                                                                                    bool bRetVal = int.TryParse(sBuffer10, out iBuffer);

                                                                                    if (iBuffer < arrLines[i2 + 2].Length)
                                                                                    {
                                                                                        string sOrg = arrLines[i2 + 2].Substring(0, iBuffer);
                                                                                        arrCategories.Add(sOrg);
                                                                                    }
                                                                                    continue;
                                                                                }

                                                                            if (arrLines[i2].IndexOf(@"0r?0", 0) == 0 && bTempTags != false && !bType)
                                                                            {
                                                                                bNote = true;

                                                                                string sBuffer10 = arrLines[i2].Replace(@"0r?0", "");
                                                                                int iBuffer = 0;
                                                                                bool bRetVal = int.TryParse(sBuffer10, out iBuffer);

                                                                                if (iBuffer < arrLines[i2 + 1].Length)
                                                                                {
                                                                                    sDueDate = arrLines[i2 + 1].Substring(0, iBuffer);
                                                                                    bType = true;
                                                                                }
                                                                            }
                                                                            else if (arrLines[i2].IndexOf(@"0qn{0", 0) == 0)
                                                                            {
                                                                                // Once bCrossRef is set at the end of this branch,
                                                                                // later repeat-rule lines, even with a different
                                                                                // part count, leave the title and parts alone.
                                                                                if (bTempTagFour && !bCrossRef)
                                                                                {
                                                                                    bNote = true;
                                                                                    string sBuffer10 = arrLines[i2].Replace(@"0qn{0", "");
                                                                                    int iBuffer = 0;
                                                                                    bool bRetVal = int.TryParse(sBuffer10, out iBuffer);

                                                                                    if (iBuffer < arrLines[i2 + 1].Length)
                                                                                    {
                                                                                        {
                                                                                            string sRepeatRuleData = arrLines[i2 + 1].Substring(0, iBuffer);
                                                                                            // Regex.Split keeps empty parts. Two adjacent U+0001
                                                                                            // characters give an empty part, which still counts
                                                                                            // toward the part total that picks the layout.
                                                                                            string[] arrRepeatRules = System.Text.RegularExpressions.Regex.Split(sRepeatRuleData, "\x01");

                                                                                            if (arrRepeatRules.Length > 0)
                                                                                            {
                                                                                                // The title is the first part unchanged, with its
                                                                                                // "1nK1" prefix still in it; the prefix is only
                                                                                                // tested, not removed from the title.
                                                                                                sNoteTitle = arrRepeatRules[0];
                                                                                                if (arrRepeatRules.Length == 2)
                                                                                                {
                                                                                                    if (arrRepeatRules[0].IndexOf(@"1nK1", 0) != -1)
                                                                                                    {
                                                                                                        sBuffer10 = arrRepeatRules[0].Replace(@"1nK1", "");

                                                                                                        if (arrRepeatRules[1].IndexOf(@"2Kt1*", 0) != -1)
                                                                                                            sFull = arrRepeatRules[1].Replace(@"2Kt1*", "");

                                                                                                        if (arrRepeatRules[1].IndexOf(@"KA1", 0) != -1)
                                                                                                            sEmail = arrRepeatRules[1].Replace(@"KA1", "");
                                                                                                        if (arrRepeatRules[1].IndexOf(@"\t0QP", 0) != -1)
                                                                                                            sOrganization = arrRepeatRules[1].Replace(@"\t0QP", "");
                                                                                                    }
                                                                                                }
                                                                                                else if (arrRepeatRules.Length == 3)
                                                                                                {
                                                                                                    if (arrRepeatRules[0].IndexOf(@"1nK1", 0) != -1)
                                                                                                    {
                                                                                                        sBuffer10 = arrRepeatRules[0].Replace(@"1nK1", "");

                                                                                                        if (arrRepeatRules[1].IndexOf(@"UIR2", 0) != -1)
                                                                                                        {
                                                                                                            sHeader = arrRepeatRules[1];
                                                                                                            sHeader = sHeader.Replace(@"UIR2", "");
                                                                                                        }
                                                                                                        if (arrRepeatRules[1].IndexOf(@"2Kt1*", 0) != -1)
                                                                                                            sFull = arrRepeatRules[1].Replace(@"2Kt1*", "");

                                                                                                        // The e-mail search prefers part 1. Part 2 is looked
                                                                                                        // at only when part 1 lacks "KA1".
                                                                                                        if (arrRepeatRules[1].IndexOf(@"KA1", 0) != -1)
                                                                                                            sEmail = arrRepeatRules[1].Replace(@"KA1", "");
                                                                                                        else if (arrRepeatRules[2].IndexOf(@"KA1", 0) != -1)
                                                                                                            sEmail = arrRepeatRules[2].Replace(@"KA1", "");

                                                                                                        if (arrRepeatRules[2].IndexOf(@"\t0QP", 0) != -1)
                                                                                                            sOrganization = arrRepeatRules[2].Replace(@"\t0QP", "");
                                                                                                    }
                                                                                                }
                                                                                                else if (arrRepeatRules.Length == 4)
                                                                                                {
                                                                                                    if (arrRepeatRules[0].IndexOf(@"1nK1", 0) != -1)
                                                                                                    {
                                                                                                        sBuffer10 = arrRepeatRules[0].Replace(@"1nK1", "");

                                                                                                        if (arrRepeatRules[1].IndexOf(@"UIR2", 0) != -1)
                                                                                                        {
                                                                                                            sHeader = arrRepeatRules[1];
                                                                                                            sHeader = sHeader.Replace(@"UIR2", "");
                                                                                                        }

                                                                                                        if (arrRepeatRules[2].IndexOf(@"KA1", 0) != -1)
                                                                                                            sEmail = arrRepeatRules[2].Replace(@"KA1", "");

                                                                                                        if (arrRepeatRules[3].IndexOf(@"\t0QP", 0) != -1)
                                                                                                            sOrganization = arrRepeatRules[3].Replace(@"\t0QP", "");

                                                                                                        // Only the four-part layout strips line breaks from
                                                                                                        // the title, and only when an organization was
                                                                                                        // found.
                                                                                                        if (sOrganization.Length > 0)
                                                                                                            sNoteTitle = sNoteTitle.Replace(@"
", @"");
                                                                                                    }
                                                                                                }
                                                                                                else if (arrRepeatRules.Length == 5)
                                                                                                    if (arrRepeatRules[0].IndexOf(@"1nK1", 0) != -1)
                                                                                                    {
                                                                                                        sBuffer10 = arrRepeatRules[0].Replace(@"1nK1", "");

                                                                                                        if (arrRepeatRules[1].IndexOf(@"UIR2", 0) != -1)
                                                                                                        {
                                                                                                            sHeader = arrRepeatRules[1];
                                                                                                            sHeader = sHeader.Replace(@"UIR2", "");
                                                                                                        }

                                                                                                        if (arrRepeatRules[2].IndexOf(@"KA1", 0) != -1)
                                                                                                            sEmail = arrRepeatRules[2].Replace(@"KA1", "");

                                                                                                        if (arrRepeatRules[3].IndexOf(@"1St2{0", 0) != -1)
                                                                                                            sCity = arrRepeatRules[3].Replace(@"1St2{0", "");
                                                                                                        if (arrRepeatRules[4].IndexOf(@">r}2", 0) != -1)
                                                                                                            sName = arrRepeatRules[4].Replace(@">r}2", "");
                                                                                                    }
                                                                                                bCrossRef = true;
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                catch
                                                                {

                                                                }
                                                            }

                                                            try
                                                            {
                                                                // Here continue advances the archive loop to the
                                                                // next entry.
                                                                if (sUniversalID != @"00000000000000000000000000000000")
                                                                    continue;

                                                                if (bNote)
                                                                {
                                                                    if (icsOutputFile != null)
                                                                    {
                                                                        try
                                                                        {
                                                                            // sNoteColor starts empty for each entry, so an
                                                                            // entry with neither text gets no URL;TYPE= line.
                                                                            if (sNoteCharSet.Length > 0)
                                                                                sNoteColor = sNoteCharSet;
                                                                            else if (sNote.Length > 0)
                                                                                sNoteColor = sNote;
                                                                        }
                                                                        catch
                                                                        {

                                                                        }

                                                                        // Today's date only supplies the culture-formatted
                                                                        // text used in the DTSTART round trip below.
                                                                        DateTime dtEventStart = DateTime.Today, dtEventEnd = DateTime.Today;

                                                                        string sTemp2 = sBorn;
                                                                        string sTemp4 = sNoteID;

                                                                        string sTemp6 = sNoteFileName;

                                                                        String sTemp9 = sSensitivity;
                                                                        String sTemp10 = String.Empty;

                                                                        String sTemp12 = sDueDate;

                                                                        String sTemp17 = sAllDayEvent;

                                                                        String sTemp21 = sNoteTitle;

                                                                        String sTemp23 = sNoteColor;

                                                                        String sTemp31 = sNoteClass;

                                                                        String sTemp33 = sCategories;

                                                                        List<String> sTemp34 = arrCategories;

                                                                        // The block built here has the same layout as in the
                                                                        // folder branch, so blocks from both sources look
                                                                        // alike in export.ics.
                                                                        String sCSV = @"B:";
                                                                        sCSV += "\r\n";

                                                                        sCSV += @"BEGIN:VEVENT";
                                                                        sCSV += "\r\n";

                                                                        sCSV += @"UID:";
                                                                        sCSV += "\r\n";

                                                                        // Date-group values keep the order in which they
                                                                        // were found, one line each.
                                                                        for (int j2 = 0; j2 < sTemp34.Count; j2++)
                                                                        {
                                                                            sCSV += @"CATEGORIES:";
                                                                            sCSV += sTemp34[j2];
                                                                            sCSV += @"\; ";
                                                                            sCSV += sTemp34[j2];
                                                                            sCSV += "\r\n";
                                                                        }

                                                                        // DTSTAMP carries the "0nR1" value with the 'T' and
                                                                        // the ":00Z" suffix already added during parsing.
                                                                        if (sTemp2.Length > 0)
                                                                        {
                                                                            sCSV += @"DTSTAMP:";
                                                                            sCSV += sTemp2;
                                                                            sCSV += "\r\n";
                                                                        }

                                                                        if (sTemp31.Length > 0)
                                                                        {
                                                                            if (sTemp21.Length > 0)
                                                                            {
                                                                                // Only the text before the first space of the
                                                                                // formatted date is kept. That is the date part in
                                                                                // cultures that put a space between date and time.
                                                                                string sBuffer = dtEventStart.ToString();
                                                                                int nBuffer = sBuffer.IndexOf(' ', 0);
                                                                                if (nBuffer != -1)
                                                                                    sBuffer = sBuffer.Substring(0, nBuffer);

                                                                                string sBuffer10 = dtEventEnd.ToString();
                                                                                nBuffer = sBuffer10.IndexOf(' ', 0);
                                                                                if (nBuffer != -1)
                                                                                    sBuffer10 = sBuffer10.Substring(nBuffer, sBuffer10.Length - nBuffer);

                                                                                string sBuffer2 = sBuffer + sBuffer10;
                                                                                dtEventEnd = System.Convert.ToDateTime(sBuffer2);

                                                                                string sBuffer3 = "";
                                                                                string sBuffer4 = "";

                                                                                // IndexOf finds the first 'T', so an eight-character
                                                                                // date slice that itself contains a 'T' is cut
                                                                                // there.
                                                                                int nBuffer2 = sTemp2.IndexOf('T', 0);
                                                                                if (nBuffer2 != -1)
                                                                                    sBuffer3 = sTemp2.Substring(0, nBuffer2);

                                                                                sBuffer4 = sTemp31;
                                                                                nBuffer2 = sBuffer4.IndexOf('T', 0);
                                                                                if (nBuffer2 != -1)
                                                                                    sBuffer4 = sBuffer4.Remove(0, nBuffer2);

                                                                                sTemp31 = sBuffer3 + sBuffer4;
                                                                            }

                                                                            sCSV += @"DTSTART:";
                                                                            sCSV += sTemp31;
                                                                            sCSV += "\r\n";
                                                                        }

                                                                        if (sTemp4.Length > 0)
                                                                        {
                                                                            sCSV += @"DTEND:";
                                                                            sCSV += sTemp4;
                                                                            sCSV += "\r\n";
                                                                        }

                                                                        if (sTemp23.Length > 0)
                                                                        {
                                                                            sCSV += @"URL;TYPE=";
                                                                            sCSV += sTemp23;
                                                                            sCSV += "\r\n";
                                                                        }

                                                                        if (sTemp33.Length > 0)
                                                                        {
                                                                            sCSV += @"CATEGORIES:";
                                                                            sCSV += sTemp33;
                                                                            sCSV += "\r\n";
                                                                        }

                                                                        // Only the line-break sequence is escaped; commas or
                                                                        // semicolons in the name go out unchanged.
                                                                        if (sTemp6.Length > 0)
                                                                        {
                                                                            sTemp6 = sTemp6.Replace(@"=0D=0A", @"\n");
                                                                            sCSV += @"DESCRIPTION:";
                                                                            sCSV += sTemp6;
                                                                            sCSV += "\r\n";
                                                                        }

                                                                        // The comparisons are exact, so "t" or "normal"
                                                                        // gives a COMMENT line with no value.
                                                                        if (sTemp9.Length > 0)
                                                                        {
                                                                            sCSV += @"COMMENT:";
                                                                            if (sTemp9 == "Normal") sCSV += "PUBLIC";
                                                                            else if (sTemp9 == "Private") sCSV += "PRIVATE";
                                                                            else if (sTemp9 == @"T") sCSV += "CONFIDENTIAL";
                                                                            else if (sTemp9 == "Read") sCSV += "CALENDAR";
                                                                            sCSV += "\r\n";
                                                                        }

                                                                        if (sTemp12.Length > 0)
                                                                        {
                                                                            sCSV += @"PRIORITY:";
                                                                            sCSV += "\r\n";
                                                                        }

                                                                        if (sTemp17.Length > 0)
                                                                        {
                                                                            sCSV += @"LOCATION:";
                                                                            sCSV += "\r\n";
                                                                        }

                                                                        // sTemp10 is reset before the join, so the UID
                                                                        // reflects this entry's title and parts alone. With
                                                                        // no title it stays empty and no UID line is
                                                                        // written.
                                                                        if (sTemp21.Length > 0)
                                                                        {
                                                                            sTemp10 = String.Empty;
                                                                            sCSV += @"X-Rep-Id:";
                                                                            sCSV += sTemp21;
                                                                            sTemp10 += sTemp21;

                                                                            if (sHeader.Length > 0)
                                                                            {
                                                                                sCSV += @"-";
                                                                                sCSV += sHeader;
                                                                                sTemp10 += @"-";
                                                                                sTemp10 += sHeader;
                                                                            }

                                                                            if (sOrganization.Length > 0)
                                                                            {
                                                                                sCSV += @"-";
                                                                                sCSV += sOrganization;
                                                                                sTemp10 += @"-";
                                                                                sTemp10 += sOrganization;
                                                                            }

                                                                            if (sEmail.Length > 0)
                                                                            {
                                                                                sCSV += @"-";
                                                                                sCSV += sEmail;
                                                                                sTemp10 += @"-";
                                                                                sTemp10 += sEmail;
                                                                            }

                                                                            if (sCity.Length > 0)
                                                                            {
                                                                                sCSV += @"-";
                                                                                sCSV += sCity;
                                                                                sTemp10 += @"-";
                                                                                sTemp10 += sCity;
                                                                            }

                                                                            if (sName.Length > 0)
                                                                            {
                                                                                sCSV += @"-";
                                                                                sCSV += sName;
                                                                                sTemp10 += @"-";
                                                                                sTemp10 += sName;
                                                                            }

                                                                            if (sFull.Length > 0)
                                                                            {
                                                                                sCSV += @"-";
                                                                                sCSV += sFull;
                                                                                sTemp10 += @"-";
                                                                                sTemp10 += sFull;
                                                                            }

                                                                            sCSV += "\r\n";
                                                                        }

                                                                        sCSV += @"END:VEVENT";
                                                                        sCSV += "\r\n";
                                                                        sCSV += "\r\n";
                                                                        sCSV += "\r\n";

                                                                        if (iItemNo == -1)
                                                                        {
                                                                            // As in the folder branch, the number passed with
                                                                            // each string is a format argument, not a length.
                                                                            icsOutputFile.Write("B", 43);
                                                                            icsOutputFile.Write("\r\n", 2);

                                                                            if (sTemp10.Length > 0)
                                                                            {
                                                                                // The UID text goes through Write(string) without
                                                                                // formatting, so braces in it are written as they
                                                                                // are.
                                                                                icsOutputFile.Write(@"UID:", 6);
                                                                                icsOutputFile.Write(sTemp10);
                                                                                icsOutputFile.Write("\r\n", 2);
                                                                            }

                                                                            icsOutputFile.Write(@"SUMMARY:", 9);
                                                                            if (sTemp4.Length > 0)
                                                                                icsOutputFile.Write(sTemp4);
                                                                            icsOutputFile.Write("\r\n", 2);

                                                                            {
                                                                                String sBuffer = @"BEGIN";
                                                                                icsOutputFile.Write(sBuffer);
                                                                                icsOutputFile.Write("\r\n", 2);
                                                                            }

                                                                            {
                                                                                String sBuffer = @"PRODID:";
                                                                                icsOutputFile.Write(sBuffer);
                                                                                sBuffer = "\"";
                                                                                icsOutputFile.Write(sBuffer.ToString(), 1);
                                                                                icsOutputFile.Write(@"ProdID:", 5);
                                                                                icsOutputFile.Write(sBuffer.ToString(), 1);
                                                                                icsOutputFile.Write("\r\n", 2);
                                                                            }

                                                                            icsOutputFile.Write("\r\n", 2);
                                                                            // Block text carries CRLF endings from the string
                                                                            // literals, while decoded note text inside it uses
                                                                            // Environment.NewLine.
                                                                            icsOutputFile.Write(sCSV);
                                                                            icsOutputFile.Write("\r\n", 2);

                                                                            itemCount++;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            catch
                                                            {

                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {

                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
            catch
            {

            }
            finally
            {
                // Close flushes whatever text is still buffered in the writer to
                // export.ics, also when reading the source failed part way.
                if (icsOutputFile != null)
                    icsOutputFile.Close();
            }
        }
    }
}
