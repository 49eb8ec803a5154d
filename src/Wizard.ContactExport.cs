/*
 * Exports stored mail items into one text file of vCard 2.1 records. The items are either loose
 * item files in numbered folders or entries streamed out of an archive. Both sources go through
 * the same steps: each item is decoded as UTF-8, and its second line is split on ###! into pieces,
 * where a key carrying a declared length is followed by its value. The first valid occurrence of
 * each key fills a local field, and the fields are written as a short M/OUT/NAME/DATE/FROM
 * preamble followed by a vCard. The method reads the form's openedFromFolder, selectedFolder,
 * sourceFilePath, _sWzTempDir and _CancelProcess, and reports a running count through
 * UpdateProgressBar once per file or archive entry. One StreamWriter is opened before the chosen
 * scan and closed after that scan finishes or fails.
 */
namespace QuadeRio {
    using Aspose.Email.Mapi;
    using SharpCompress.Readers;
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    public partial class Wizard : System.Windows.Forms.Form {
        /// <summary>
        /// Builds one contacts.vcf in the temporary folder, with one record per mail item. Items
        /// come from numbered folders under selectedFolder when openedFromFolder is set, otherwise
        /// from the archive sourceFilePath. Exceptions are caught at every level: a bad
        /// item, entry or key is skipped, and the method returns normally with whatever records
        /// were written.
        /// </summary>
        public void CreateVcfFile() {
            // The outermost try covers deleting the old export and opening the writer. A failure
            // in either step ends the method with no output file and nothing reported to the
            // caller. Failures after the writer is open land in the inner catch instead, so the
            // writer is still closed.
            try {
                // status90 counts items whose file existed and was read. In the archive branch it
                // also numbers the extracted files. It is raised only after an extraction
                // succeeds, so the names run email-0-bin.eml, email-1-bin.eml and onward, with no
                // gaps for failed entries.
                int status90 = 0;
                // GetTempPath returns the folder with a trailing separator, so appending the bare
                // file name gives a full path to contacts.vcf inside the user's temp folder.
                string vcfFileName = System.IO.Path.GetTempPath();
                vcfFileName += "contacts.vcf";
                // Output from an earlier run is removed before the writer opens. If the delete
                // throws, for example because another program holds the file, the outermost catch
                // ends the method before any writer exists.
                if (File.Exists(vcfFileName)) {
                    System.IO.File.Delete(vcfFileName);
                }

                // StreamWriter(path) creates the file, or overwrites it, and writes UTF-8 without
                // a byte order mark. Every record in both branches goes through this one writer,
                // which stays open until w.Close near the end.
                StreamWriter w = new StreamWriter(vcfFileName);
                // Everything from here up to w.Close sits inside this try. An exception anywhere
                // in the scan, including a null _sWzTempDir on the next lines, is swallowed here.
                // Control then reaches w.Close, so records already written are flushed and kept.
                try {
                    // The default scratch folder is fromArchive directly under the temp path. In
                    // the archive branch it receives the extracted item files and the modsjs.json
                    // copy. The folder branch reads files where they are and does not use it.
                    string destinationDirectory = System.IO.Path.GetTempPath();
                    destinationDirectory += "fromArchive";
                    // A non-empty _sWzTempDir replaces the default scratch folder entirely. It is
                    // not combined with the temp path.
                    if (_sWzTempDir.Length > 0) {
                        destinationDirectory = _sWzTempDir;
                    }

                    // The scratch folder is emptied by deleting it and creating it again, so files
                    // left by an earlier run can't be picked up as new items. Any failure here,
                    // such as a locked file, is ignored, and the scan goes on with whatever folder
                    // state results.
                    try {
                        if (!Directory.Exists(destinationDirectory))
                            Directory.CreateDirectory(destinationDirectory);
                        else {
                            // Passing true deletes the folder together with everything in it.
                            // Without it, Directory.Delete throws on a non-empty folder, the catch
                            // ignores that, and the old files stay.
                            Directory.Delete(destinationDirectory, true);
                            Directory.CreateDirectory(destinationDirectory);
                        }
                    }
                    catch (Exception e) {
                    }

                    // openedFromFolder picks the source: loose files under selectedFolder, or the
                    // entries of the archive at sourceFilePath. Both branches parse items with
                    // identical rules and append to the same writer, so the output format does not
                    // depend on the source.
                    if (openedFromFolder) {
                        // nFileCount runs across all numbered folders, so the progress bar gets
                        // one growing count instead of restarting at each folder.
                        int nFileCount = 0;
                        string sDirPath = selectedFolder;
                        // Folder 0 is selectedFolder itself, and folder j is selectedFolder\j. The
                        // scan stops at the first missing number. Example: with the base, \1 and
                        // \2 present and \3 missing, a \4 is never read.
                        for (int j = 0; ; ++j) {
                            // Folder 0 keeps sDirPath as set before the loop. From 1 on, the path
                            // is rebuilt from selectedFolder each time, not from the previous
                            // sDirPath, so the numbers never nest. For example, j = 3 gives
                            // selectedFolder followed by \3, not \1\2\3.
                            if (j > 0)
                                sDirPath = selectedFolder + @"\" + j.ToString();
                            // A missing folder is the loop's only exit. Cancelling does not stop
                            // this outer loop; it only leaves the inner file loop.
                            if (!Directory.Exists(sDirPath))
                                break;
                            // Only files directly inside the folder are listed. The numbered
                            // subfolders under selectedFolder are not searched from folder 0, so
                            // each item is read once, from its own folder. The *.* pattern matches
                            // every file name, including names without an extension.
                            string[] itemfilename = Directory.GetFiles(sDirPath, "*.*",
                                                    System.IO.SearchOption.TopDirectoryOnly);
                            // Files are taken in the order GetFiles returns them, and that order
                            // decides the order of records in the output.
                            for (int i = 0; i < itemfilename.Length; ++i) {
                                // The per-file try means any exception while reading, parsing or
                                // writing one item skips the rest of that item. The loop then
                                // moves on to the next file.
                                try {
                                    // Counting and the progress update come before the cancel
                                    // test. A file that sees the cancel flag is therefore counted
                                    // on the progress bar but never read.
                                    ++nFileCount;
                                    UpdateProgressBar(nFileCount);
                                    // This break leaves only this folder's file loop. The j loop
                                    // then opens the next numbered folder, whose first file raises
                                    // the count again, sees the flag and breaks. This repeats
                                    // until a missing folder number ends the scan.
                                    if (_CancelProcess)
                                        break;
                                    string email_tempplate_path = itemfilename[i];
                                    // A file removed between listing and reading is skipped here.
                                    // It still counts toward progress but not toward status90.
                                    if (File.Exists(email_tempplate_path)) {
                                        ++status90;
                                        byte[] templateBytes = System.IO.File.ReadAllBytes(email_tempplate_path);
                                        string aString = System.Text.Encoding.UTF8.GetString(templateBytes);

                                        // Parse the lines into pieces. Entries are seperated by \r\n
                                        string[] lines = System.Text.RegularExpressions.Regex.Split(aString, "\r\n");
                                        // A file with no CRLF anywhere splits into a single
                                        // element, so it is split again on bare LF. A file that
                                        // has at least one CRLF is split on CRLF only, so any lone
                                        // LF stays inside a line.
                                        if (lines.Length <= 1)
                                            lines = System.Text.RegularExpressions.Regex.Split(aString, "\n");
                                        if (lines.Length > 1) {
                                            string todoString = lines[1];
                                            // The pieces alternate: a key joined to its declared
                                            // length, then the value. For example,
                                            // x###!Subject5###!Hello there###!… gives the pieces
                                            // x, Subject5, Hello there. Piece 0 is never read as a
                                            // key. The regex pattern ###! has no special
                                            // characters, so it matches literally.
                                            lines = System.Text.RegularExpressions.Regex.Split(todoString, "###!");
                                            // Every field starts empty. In the record builder, an
                                            // empty field leaves its optional line out. N and the
                                            // preamble write their parts even when they are empty.
                                            string inboxfilename = String.Empty;
                                            string outboxfilename = String.Empty;
                                            string htmlfilename = String.Empty;
                                            string rtffilename = String.Empty;
                                            string officefilename = String.Empty;
                                            string attachmentfilename = String.Empty;
                                            string attachmentshortfilename = String.Empty;
                                            string attachmentprettyfilename = String.Empty;
                                            string msgfromname = String.Empty;
                                            string messageid = String.Empty;
                                            string from = String.Empty;
                                            string received = String.Empty;
                                            string inboxfolder = String.Empty;
                                            string outboxfolder = String.Empty;
                                            string sendtofolder = String.Empty;
                                            string copysender = String.Empty;
                                            string mto = String.Empty;
                                            string to = String.Empty;
                                            string cc = String.Empty;
                                            string subject = String.Empty;
                                            string mbody = String.Empty;
                                            string body = String.Empty;
                                            string rfc822body = String.Empty;
                                            string mcc = String.Empty;
                                            string ouid = String.Empty;
                                            string bodyfile = String.Empty;
                                            string headers = String.Empty;
                                            // This array is replaced by the Split result when a
                                            // Splitkeys key is read. The record uses it only when
                                            // both Splitkeys and Uid were found.
                                            string[] splitkeys = new string[Controls.Count];
                                            string uid = String.Empty;
                                            // A found flag stays true after the first occurrence
                                            // of its key that is stored. Later pieces with the
                                            // same key are skipped by that key's test.
                                            bool foundInboxfilename = false;
                                            bool foundOutboxfilename = false;
                                            bool foundSenderfilename = false;
                                            bool foundHTMLfilename = false;
                                            bool foundRTFfilename = false;
                                            bool foundOfficefilename = false;
                                            bool foundAttachmentfilename = false;
                                            bool foundAttachmentshortfilename = false;
                                            bool foundAttachmentprettyfilename = false;
                                            bool foundMsgfromname = false;
                                            bool foundSendername = false;
                                            bool foundMessageid = false;
                                            bool foundFrom = false;
                                            bool foundReceived = false;
                                            bool foundInboxfolder = false;
                                            bool foundOutboxfolder = false;
                                            bool foundSendtofolder = false;
                                            bool foundCopysender = false;
                                            bool foundTo = false;
                                            bool foundMto = false;
                                            bool foundCC = false;
                                            bool foundSubject = false;
                                            bool foundMbody = false;
                                            bool foundBody = false;
                                            bool foundRFC822body = false;
                                            bool foundMcc = false;
                                            bool foundOuid = false;
                                            bool foundBodyfile = false;
                                            bool foundHeaders = false;
                                            bool foundSplitkeys = false;
                                            bool foundUid = false;
                                            // This flag is set as soon as any known key prefix is
                                            // seen, even when its value then fails to parse or to
                                            // fit. A record is written only when it is true, so an
                                            // item whose line holds no known key adds nothing to
                                            // the output.
                                            bool occuranceFlag = false;
                                            // Every piece from index 1 is tested, value pieces
                                            // included. A value that begins with a key name not
                                            // yet found is read as that key, and the piece after
                                            // it is read as that key's value.
                                            for (int jj = 1; jj < lines.Length; jj++) {
                                                // A throw in one piece abandons only that piece. One
                                                // case is a key in the last piece with nothing after
                                                // it, where lines[jj + 1] is out of range.
                                                // occuranceFlag is already true by then.
                                                try {
                                                    // IndexOf(key, 0) == 0 acts as a starts-with test.
                                                    // The order of tests matters only where one key is a
                                                    // prefix of another. Bodyfile starts with Body, and
                                                    // the Body test excludes it explicitly. No other
                                                    // pair of keys here shares a prefix.
                                                    if (lines[jj].IndexOf("InboxFilename", 0) == 0 && !foundInboxfilename) {
                                                        occuranceFlag = true;
                                                        // Replace strips every occurrence of the key text,
                                                        // not only the leading one, and TryParse then reads
                                                        // what remains. For example, InboxFilename12 leaves
                                                        // 12.
                                                        string storeNumberString = lines[jj].Replace("InboxFilename", "");
                                                        int StoreNumber = 0;
                                                        // TryParse leaves 0 when the remainder is not a
                                                        // whole number. A length of 0 still passes the next
                                                        // test whenever the value piece is non-empty, so the
                                                        // key is marked found with an empty value.
                                                        int.TryParse(storeNumberString, out StoreNumber);
                                                        // The declared length has to be strictly less than
                                                        // the value piece's length. With InboxFilename4 over
                                                        // a piece of exactly four characters, 4 < 4 fails,
                                                        // nothing is stored, and the flag stays false. A
                                                        // negative length passes the test, and Substring
                                                        // then throws into the piece catch.
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            // Only the first StoreNumber characters are kept.
                                                            // For example, length 3 over abcdef gives abc, and
                                                            // the rest of the piece is dropped.
                                                            inboxfilename = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundInboxfilename = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("OutboxFilename", 0) == 0 && !foundOutboxfilename) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("OutboxFilename", "");
                                                        int StoreNumber = 0;
                                                        bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            outboxfilename = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundOutboxfilename = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("SenderFilename", 0) == 0 && !foundSenderfilename) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("SenderFilename", "");
                                                        int StoreNumber = 0;
                                                        bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            string SenderFilename = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundSenderfilename = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Htmlfilename", 0) == 0 && !foundHTMLfilename) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Htmlfilename", "");
                                                        int StoreNumber = 0;
                                                        int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            htmlfilename = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundHTMLfilename = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Rtffilename", 0) == 0 && !foundRTFfilename) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Rtffilename", "");
                                                        int StoreNumber = 0;
                                                        bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            rtffilename = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundRTFfilename = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Officefilename", 0) == 0 && !foundOfficefilename) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Officefilename", "");
                                                        int StoreNumber = 0;
                                                        int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            officefilename = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundOfficefilename = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Attachmentfilename", 0) == 0 && !foundAttachmentfilename) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Attachmentfilename", "");
                                                        int StoreNumber = 0;
                                                        bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            attachmentfilename = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundAttachmentfilename = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Attachmentshortfilename", 0) == 0 && !foundAttachmentshortfilename) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Attachmentshortfilename", "");
                                                        int StoreNumber = 0;
                                                        int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            attachmentshortfilename = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundAttachmentshortfilename = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Attachmentprettyfilename", 0) == 0 && !foundAttachmentprettyfilename) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Attachmentprettyfilename", "");
                                                        int StoreNumber = 0;
                                                        bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            attachmentprettyfilename = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundAttachmentprettyfilename = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Msgfromname", 0) == 0 && !foundMsgfromname) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Msgfromname", "");
                                                        int StoreNumber = 0;
                                                        int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            msgfromname = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundMsgfromname = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Sendername", 0) == 0 && !foundSendername) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Sendername", "");
                                                        int StoreNumber = 0;
                                                        bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            string Sendername = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundSendername = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Messageid", 0) == 0 && !foundMessageid) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Messageid", "");
                                                        int StoreNumber = 0;
                                                        int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            messageid = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundMessageid = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("From", 0) == 0 && !foundFrom) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("From", "");
                                                        int StoreNumber = 0;
                                                        bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            from = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundFrom = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Received", 0) == 0 && !foundReceived) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Received", "");
                                                        int StoreNumber = 0;
                                                        bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            received = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundReceived = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Inboxfolder", 0) == 0 && !foundInboxfolder) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Inboxfolder", "");
                                                        int StoreNumber = 0;
                                                        int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            inboxfolder = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundInboxfolder = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Outboxfolder", 0) == 0 && !foundOutboxfolder) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Outboxfolder", "");
                                                        int StoreNumber = 0;
                                                        bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            outboxfolder = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundOutboxfolder = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Sendtofolder", 0) == 0 && !foundSendtofolder) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Sendtofolder", "");
                                                        int StoreNumber = 0;
                                                        int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            sendtofolder = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundSendtofolder = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Copysender", 0) == 0 && !foundCopysender) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Copysender", "");
                                                        int StoreNumber = 0;
                                                        bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            copysender = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundCopysender = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("To", 0) == 0 && !foundTo) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("To", "");
                                                        int StoreNumber = 0;
                                                        int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            to = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundTo = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Mto", 0) == 0 && !foundMto) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Mto", "");
                                                        int StoreNumber = 0;
                                                        bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            mto = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundMto = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Cc", 0) == 0 && !foundCC) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Cc", "");
                                                        int StoreNumber = 0;
                                                        int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            cc = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundCC = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Subject", 0) == 0 && !foundSubject) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Subject", "");
                                                        int StoreNumber = 0;
                                                        int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            subject = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundSubject = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("MBody", 0) == 0 && !foundMbody) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("MBody", "");
                                                        int StoreNumber = 0;
                                                        bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            mbody = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundMbody = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Body", 0) == 0 && lines[jj].IndexOf("Bodyfile", 0) != 0 && !foundBody) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Body", "");
                                                        int StoreNumber = 0;
                                                        bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            body = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundBody = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("RFC822Body", 0) == 0 && !foundRFC822body) {
                                                        occuranceFlag = true;
                                                        // This inner try keeps a Substring failure from
                                                        // abandoning the whole piece, so the next-piece
                                                        // fallback after it still runs.
                                                        try {
                                                            string storeNumberString = lines[jj].Replace("RFC822Body", "");
                                                            int StoreNumber = 0;
                                                            int.TryParse(storeNumberString, out StoreNumber);
                                                            // searchText is the exact key piece plus the
                                                            // separator, for example RFC822Body40###!. The value
                                                            // starts at the character right after it.
                                                            String searchText = lines[jj];
                                                            searchText += "###!";
                                                            // The first place this text occurs in the line is
                                                            // used. That is this key piece unless the same text
                                                            // appears earlier, for example inside a preceding
                                                            // value.
                                                            int WhereAt = todoString.IndexOf(searchText, 0);
                                                            if (WhereAt != -1) {
                                                                // This reads 100 characters past the declared
                                                                // length, so text is left to fill that length once
                                                                // the markers below are removed, when that much
                                                                // remains after the key; otherwise only the declared
                                                                // length is read. When even that runs past the end,
                                                                // Substring throws, the catch leaves the value
                                                                // empty, and the next-piece fallback below takes
                                                                // over. Example: declared 50 with one "\"addcrlf"
                                                                // marker inside gives 150 read, 143 after the marker
                                                                // is removed, then 50 kept.
                                                                if (WhereAt + searchText.Length + StoreNumber + 100 < todoString.Length)
                                                                    rfc822body = todoString.Substring(WhereAt + searchText.Length, StoreNumber + 100);
                                                                else
                                                                    rfc822body = todoString.Substring(WhereAt + searchText.Length, StoreNumber);
                                                                String newline = "addcrlfaddcrlf" + System.Environment.NewLine;
                                                                rfc822body = rfc822body.Replace("addcrlf\r\n", newline);
                                                                String TailIgnore = "\"addcrlf";
                                                                rfc822body = rfc822body.Replace(TailIgnore, "\"");
                                                                // The text is trimmed back to the declared length.
                                                                // When no marker was removed, the 100 spare
                                                                // characters are simply dropped here.
                                                                if (rfc822body.Length > StoreNumber)
                                                                    rfc822body = rfc822body.Substring(0, StoreNumber);
                                                                // The key is marked found even when StoreNumber is 0
                                                                // and the value is empty. The empty check below
                                                                // still runs in that case.
                                                                foundRFC822body = true;
                                                            }
                                                        }
                                                        catch (Exception e) {
                                                        }

                                                        // This fallback runs when the direct read found
                                                        // nothing, threw, or gave empty text. It takes the
                                                        // value from the next piece under the usual length
                                                        // rule. Unlike Headers, it never joins further
                                                        // pieces, so a value longer than the next piece
                                                        // stays empty and a later RFC822Body key can try
                                                        // again.
                                                        if (rfc822body.Length <= 0) {
                                                            string storeNumberString = lines[jj].Replace("RFC822Body", "");
                                                            int StoreNumber = 0;
                                                            int.TryParse(storeNumberString, out StoreNumber);
                                                            if (StoreNumber < lines[jj + 1].Length) {
                                                                rfc822body = lines[jj + 1].Substring(0, StoreNumber);
                                                                foundRFC822body = true;
                                                            }
                                                        }
                                                    } else if (lines[jj].IndexOf("Mcc", 0) == 0 && !foundMcc) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Mcc", "");
                                                        int StoreNumber = 0;
                                                        int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            mcc = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundMcc = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Ouid", 0) == 0 && !foundOuid) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Ouid", "");
                                                        int StoreNumber = 0;
                                                        bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            ouid = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundOuid = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Bodyfile", 0) == 0 && !foundBodyfile) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Bodyfile", "");
                                                        int StoreNumber = 0;
                                                        int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            bodyfile = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundBodyfile = true;
                                                        }
                                                    } else if (lines[jj].IndexOf("Headers", 0) == 0 && !foundHeaders) {
                                                        occuranceFlag = true;
                                                        // As with RFC822Body, a Substring failure inside
                                                        // this try leaves headers empty and hands over to
                                                        // the fallback.
                                                        try {
                                                            string storeNumberString = lines[jj].Replace("Headers", "");
                                                            int StoreNumber = 0;
                                                            int.TryParse(storeNumberString, out StoreNumber);
                                                            String searchText = lines[jj];
                                                            searchText += "###!";
                                                            // The search text is the key piece plus ###!, for
                                                            // example Headers30###!, which is 13 characters.
                                                            int WhereAt = todoString.IndexOf(searchText, 0);
                                                            if (WhereAt != -1) {
                                                                // Worked example: with the key at index 20, the
                                                                // value starts at 33. For a line of 200 characters,
                                                                // 33 + 30 + 100 = 163 < 200, so 130 characters are
                                                                // read. For 150 characters, only 30 are read. For 60
                                                                // characters, 63 runs past the end, Substring
                                                                // throws, and the fallback takes over.
                                                                if (WhereAt + searchText.Length + StoreNumber + 100 < todoString.Length)
                                                                    headers = todoString.Substring(WhereAt + searchText.Length, StoreNumber + 100);
                                                                else
                                                                    headers = todoString.Substring(WhereAt + searchText.Length, StoreNumber);
                                                                // Markers are rewritten before the cut, as in the
                                                                // RFC822Body read.
                                                                String newline = "addcrlfaddcrlf" + System.Environment.NewLine;
                                                                headers = headers.Replace("addcrlf\r\n", newline);
                                                                String TailIgnore = "\"addcrlf";
                                                                headers = headers.Replace(TailIgnore, "\"");
                                                                // This cut restores the declared length after the
                                                                // marker replacement.
                                                                if (headers.Length > StoreNumber)
                                                                    headers = headers.Substring(0, StoreNumber);
                                                                // After the direct read succeeds, the fallback below
                                                                // is skipped, because headers is non-empty unless
                                                                // the declared length was 0.
                                                                foundHeaders = true;
                                                            }
                                                        }
                                                        catch (Exception e) {
                                                        }

                                                        // This fallback runs when the direct read produced
                                                        // nothing. When the next piece is long enough it
                                                        // supplies the value. Otherwise the following pieces
                                                        // are joined until the declared length is reached.
                                                        if (headers.Length <= 0) {
                                                            string storeNumberString = lines[jj].Replace("Headers", "");
                                                            int StoreNumber = 0;
                                                            int.TryParse(storeNumberString, out StoreNumber);
                                                            // This branch keeps the strict rule: the declared
                                                            // length has to be below the next piece's length.
                                                            if (StoreNumber < lines[jj + 1].Length) {
                                                                headers = lines[jj + 1].Substring(0, StoreNumber);
                                                                foundHeaders = true;
                                                            } else {
                                                                // Pieces are joined with their ###! separators
                                                                // dropped. For example, with length 12 and pieces
                                                                // abc, defgh, ijklmnop, the text grows to 3, then 8,
                                                                // then 16 characters. If the pieces run out first,
                                                                // lines[next] throws. The piece catch then keeps the
                                                                // joined text in headers, leaves foundHeaders false
                                                                // and skips the marker replacements.
                                                                for (int next = jj + 1; headers.Length < StoreNumber; next++)
                                                                    headers += lines[next];
                                                                // The joined text is cut to the declared length. In
                                                                // the example above, 16 characters become
                                                                // abcdefghijkl.
                                                                if (headers.Length > StoreNumber)
                                                                    headers = headers.Substring(0, StoreNumber);
                                                                foundHeaders = true;
                                                            }

                                                            // In this path the markers are replaced after the
                                                            // cut. Each quote-addcrlf pair shrinks from 8
                                                            // characters to 1, so the stored value can end up
                                                            // shorter than StoreNumber.
                                                            String newline = "addcrlfaddcrlf" + System.Environment.NewLine;
                                                            headers = headers.Replace("addcrlf\r\n", newline);
                                                            String TailIgnore = "\"addcrlf";
                                                            headers = headers.Replace(TailIgnore, "\"");
                                                        }
                                                    } else if (lines[jj].IndexOf("Splitkeys", 0) == 0 && !foundSplitkeys) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Splitkeys", "");
                                                        int StoreNumber = 0;
                                                        bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            foundSplitkeys = true;
                                                            string splitkeysText = lines[jj + 1].Substring(0, StoreNumber);
                                                            // The pipes are escaped because | means alternation
                                                            // in a regex, so the split happens on the literal
                                                            // text |||. For example, p|||q|||r gives p, q, r,
                                                            // and a trailing ||| gives an empty last part.
                                                            splitkeys = System.Text.RegularExpressions.Regex.Split(splitkeysText, @"\|\|\|");
                                                        }
                                                    } else if (lines[jj].IndexOf("Uid", 0) == 0 && !foundUid) {
                                                        occuranceFlag = true;
                                                        string storeNumberString = lines[jj].Replace("Uid", "");
                                                        int StoreNumber = 0;
                                                        int.TryParse(storeNumberString, out StoreNumber);
                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                            uid = lines[jj + 1].Substring(0, StoreNumber);
                                                            foundUid = true;
                                                        }
                                                    }
                                                }
                                                catch (Exception e) {
                                                }
                                            }

                                            // dump results
                                            try {
                                                // Nothing is written for an item whose second line
                                                // held none of the known keys.
                                                if (occuranceFlag && w != null) {
                                                    // Every record, whichever form the code below
                                                    // builds, opens with these two lines and ends with
                                                    // an empty FN line and END:vCard.
                                                    String vcfString =
                                                        "BEGIN:vCard\r\nVERSION:2.1\r\n";
                                                    // Splitkeys and Uid together select the short form,
                                                    // in which UID and N both carry uid. Every other
                                                    // field is left out of the record even when it was
                                                    // found.
                                                    if (foundSplitkeys && foundUid != false) {
                                                        vcfString += "UID:";
                                                        vcfString += uid;
                                                        vcfString += "\r\n";
                                                        vcfString +=
                                                            "N:";
                                                        vcfString += uid;
                                                        vcfString += "\r\n";
                                                        vcfString += "X-EMAIL;HOME=YES:";
                                                        // The parts are appended with nothing between them.
                                                        // For example, p|||q comes back as pq, and empty
                                                        // parts add nothing.
                                                        foreach (string vcfLine in splitkeys) {
                                                            vcfString += vcfLine;
                                                        }
                                                        vcfString += "\r\n";
                                                    } else {
                                                        // The UID line needs at least one of these five
                                                        // fields to be non-empty. Its components run
                                                        // msgfromname; short; pretty; from; messageid. For
                                                        // example, msgfromname m with messageid i gives
                                                        // UID:m;;;;i.
                                                        if (msgfromname.Length > 0 || attachmentshortfilename.Length > 0 ||
                                                            attachmentprettyfilename.Length > 0 || from.Length > 0 || messageid.Length > 0) {
                                                            vcfString += "UID:";
                                                            vcfString += msgfromname;
                                                            vcfString += ";";
                                                            vcfString += attachmentshortfilename;
                                                            vcfString += ";";
                                                            vcfString += attachmentprettyfilename;
                                                            vcfString += ";";
                                                            vcfString += from;
                                                            vcfString += ";";
                                                            vcfString += messageid;
                                                            vcfString += "\r\n";
                                                        }

                                                        // N is always written in this form, even as N:;;;;
                                                        // when all its parts are empty. It orders the same
                                                        // five fields differently from UID: with the example
                                                        // above it gives N:;;;m;i.
                                                        vcfString +=
                                                            "N:";
                                                        vcfString += from;
                                                        vcfString += ";";
                                                        vcfString += attachmentshortfilename;
                                                        vcfString += ";";
                                                        vcfString += attachmentprettyfilename;
                                                        vcfString += ";";
                                                        vcfString += msgfromname;
                                                        vcfString += ";";
                                                        vcfString += messageid;
                                                        vcfString += "\r\n";
                                                        // Each X- line from here on appears only when its
                                                        // field is non-empty, and the lines follow this
                                                        // fixed order.
                                                        if (outboxfilename.Length > 0) {
                                                            vcfString += "X-OUTBOXFILENAME:";
                                                            vcfString += outboxfilename;
                                                            vcfString += "\r\n";
                                                        }

                                                        // X-OUID follows X-OUTBOXFILENAME when both are
                                                        // present.
                                                        if (ouid.Length > 0) {
                                                            vcfString +=
                                                                "X-OUID:";
                                                            vcfString += ouid;
                                                            vcfString += "\r\n";
                                                        }

                                                        // The file name fields are written as their values
                                                        // were read, with no escaping of semicolons or other
                                                        // vCard special characters.
                                                        if (htmlfilename.Length > 0) {
                                                            vcfString += "X-HTMLFILE:";
                                                            vcfString += htmlfilename;
                                                            vcfString += "\r\n";
                                                        }

                                                        if (rtffilename.Length > 0) {
                                                            vcfString += "X-RTFFILE:";
                                                            vcfString += rtffilename;
                                                            vcfString += "\r\n";
                                                        }

                                                        if (officefilename.Length > 0) {
                                                            vcfString += "X-OFFICEFILE:";
                                                            vcfString += officefilename;
                                                            vcfString += "\r\n";
                                                        }

                                                        if (bodyfile.Length > 0) {
                                                            vcfString += "X-BODYFILE:";
                                                            vcfString += bodyfile;
                                                            vcfString += "\r\n";
                                                        }

                                                        // X-MTO appears when cc, body, subject or mto is
                                                        // non-empty. The value opens with a semicolon, so
                                                        // its first component is empty. For example, body b
                                                        // with subject s gives X-MTO:;b;;;s;;.
                                                        if (cc.Length > 0 || body.Length > 0 || subject.Length > 0 || mto.Length > 0) {
                                                            vcfString += "X-MTO:";
                                                            vcfString += ";";
                                                            vcfString += body;
                                                            vcfString += ";";
                                                            vcfString += cc;
                                                            vcfString += ";";
                                                            vcfString += mbody;
                                                            vcfString += ";";
                                                            vcfString += subject;
                                                            vcfString += ";";
                                                            vcfString += mto;
                                                            vcfString += ";";
                                                            vcfString += "\r\n";
                                                        }

                                                        // X-TO-ADRESS needs one of the four folder or
                                                        // copysender fields. A record whose only value here
                                                        // is to leaves the line out. For example, to t with
                                                        // inboxfolder i gives X-TO-ADRESS:;t;;;;i;.
                                                        if (outboxfolder.Length > 0 || copysender.Length > 0 ||
                                                            sendtofolder.Length > 0 || inboxfolder.Length > 0) {
                                                            vcfString += "X-TO-ADRESS:";
                                                            vcfString += ";";
                                                            vcfString += to;
                                                            vcfString += ";";
                                                            vcfString += outboxfolder;
                                                            vcfString += ";";
                                                            vcfString += copysender;
                                                            vcfString += ";";
                                                            vcfString += sendtofolder;
                                                            vcfString += ";";
                                                            vcfString += inboxfolder;
                                                            vcfString += ";";
                                                            vcfString += "\r\n";
                                                        }

                                                        // rfc822body is written after the marker changes and
                                                        // the length cut made above.
                                                        if (rfc822body.Length > 0) {
                                                            vcfString += "X-RFC822BODY:";
                                                            vcfString += rfc822body;
                                                            vcfString += "\r\n";
                                                        }

                                                        if (mcc.Length > 0) {
                                                            vcfString += "X-MCC:";
                                                            vcfString += mcc;
                                                            vcfString += "\r\n";
                                                        }

                                                        // attachmentfilename is written under the same
                                                        // X-EMAIL;HOME=YES property that the short form uses
                                                        // for splitkeys.
                                                        if (attachmentfilename.Length > 0) {
                                                            vcfString += "X-EMAIL;HOME=YES:";
                                                            vcfString += attachmentfilename;
                                                            vcfString += "\r\n";
                                                        }

                                                        // headers is written as the direct read or the
                                                        // fallback left it.
                                                        if (headers.Length > 0) {
                                                            vcfString += "X-HEADERS:";
                                                            vcfString += headers;
                                                            vcfString += "\r\n";
                                                        }

                                                        if (inboxfilename.Length > 0) {
                                                            vcfString += "X-INBOXFILENAME:";
                                                            vcfString += inboxfilename;
                                                            vcfString += "\r\n";
                                                        }
                                                    }

                                                    // FN is always empty.
                                                    vcfString += "FN:";
                                                    vcfString += "\r\n";
                                                    vcfString += "END:vCard\r\n";
                                                    // TextWriter.Write(string, object) treats its first
                                                    // argument as a composite format string. With no
                                                    // placeholder in it, the number is formatted into
                                                    // nothing and only the text is written. The calls
                                                    // here write M, a CRLF, then OUT:.
                                                    w.Write("M", 43);
                                                    w.Write("\r\n", 2);
                                                    w.Write("OUT:", 9);
                                                    // The OUT value joins msgfromname and
                                                    // attachmentshortfilename with $ when either exists.
                                                    // Name n with short s gives OUT:n$s, the name alone
                                                    // gives OUT:n$, and the short name alone gives
                                                    // OUT:s. Otherwise it falls back to
                                                    // attachmentfilename.
                                                    if (msgfromname.Length > 0 || attachmentshortfilename.Length > 0) {
                                                        if (msgfromname.Length > 0) {
                                                            w.Write(msgfromname);
                                                            w.Write("$", 2);
                                                        }

                                                        if (attachmentshortfilename.Length > 0)
                                                            w.Write(attachmentshortfilename);
                                                    } else if (attachmentfilename.Length > 0) {
                                                        // Only the text before the first @ is written. For
                                                        // example, a@b@c gives a, and a value with no @ is
                                                        // written whole.
                                                        int atSign = attachmentfilename.IndexOf('@');
                                                        if (atSign != -1) {
                                                            string subString = attachmentfilename.Substring(0, atSign);
                                                            w.Write(subString);
                                                        } else
                                                            w.Write(attachmentfilename);
                                                    }

                                                    // The OUT line is ended here even when nothing
                                                    // followed OUT:.
                                                    w.Write("\r\n", 2);
                                                    // The NAME line is written only when
                                                    // attachmentfilename exists. As above, the number is
                                                    // a format argument, so all five characters of NAME:
                                                    // are written.
                                                    if (attachmentfilename.Length > 0) {
                                                        w.Write("NAME:", 4);
                                                        w.Write(attachmentfilename);
                                                        w.Write("\r\n", 2);
                                                    }

                                                    // DATE: is always empty. Passing headerLine.Length
                                                    // has no effect on what gets written.
                                                    string headerLine = "DATE:";
                                                    w.Write(headerLine, headerLine.Length);
                                                    w.Write("\r\n", 2);
                                                    headerLine = "FROM:";
                                                    w.Write(headerLine, headerLine.Length);
                                                    // FROM: always carries the literal word sender in
                                                    // quotes. A blank line then separates this preamble
                                                    // from the vCard.
                                                    w.Write("\"", 1);
                                                    w.Write("sender", 5);
                                                    w.Write("\"", 1);
                                                    w.Write("\r\n", 2);
                                                    w.Write("\r\n", 2);
                                                    // The vCard follows the blank line, and one more
                                                    // CRLF after END:vCard leaves an empty line before
                                                    // the next record's M.
                                                    w.Write(vcfString);
                                                    w.Write("\r\n", 2);
                                                }
                                            }
                                            catch (Exception e) {
                                            }
                                        }
                                    }
                                }
                                catch (Exception e) {
                                }
                            }
                        }
                    } else {
                        // read the zip entries
                        using (Stream stream = File.OpenRead(sourceFilePath)) {
                            // This count covers every archive entry, including directories, .json
                            // entries and entries outside the selected folder.
                            int nFileCount = 0;
                            // ReaderFactory detects the archive format from the stream and reads
                            // entries forward only, one at a time. LeaveStreamOpen lets the using
                            // block own the file stream and close it.
                            IReader reader = ReaderFactory.Open(stream, new ReaderOptions { LeaveStreamOpen = true });
                            // foundModsFile ties a .json entry to the entry right after it. It is
                            // set when a .json is extracted, and the next entry that reaches the
                            // folder test clears it.
                            bool foundModsFile = false;
                            // modsHeaders holds the text of the latest .json entry read. It is
                            // used only for the one entry that follows that .json.
                            string modsHeaders = string.Empty;
                            try {
                                // Because the reader is forward-only, an entry's data can be
                                // written out only while it is the current entry, before
                                // MoveToNextEntry is called again.
                                while (reader.MoveToNextEntry()) {
                                    try {
                                        // Counting happens before both the cancel test and the
                                        // .json test, so every entry shows on the progress bar.
                                        ++nFileCount;
                                        UpdateProgressBar(nFileCount);
                                        // Here break ends the whole archive scan, because the
                                        // while loop is the nearest loop around it.
                                        if (_CancelProcess)
                                            break;
                                        // Check for the modsfile
                                        try {
                                            // ToLower makes the .json test case-insensitive, so
                                            // DATA.JSON matches too. The key is the entry's path
                                            // inside the archive.
                                            if (reader.Entry.Key.ToLower().EndsWith(".json")) {
                                                // Every .json entry is written to the same
                                                // modsjs.json path, so each one replaces the
                                                // previous copy.
                                                string destPath2 = destinationDirectory + @"\" + "modsjs.json";
                                                if (File.Exists(destPath2)) File.Delete(destPath2);
                                                // The delete before this call means that, if
                                                // extraction fails, the Exists check below can't
                                                // pick up an old copy.
                                                reader.WriteEntryToFile(destPath2, new SharpCompress.Common.ExtractionOptions { Overwrite = true });
                                                // If the file isn't there, foundModsFile stays as it
                                                // was and modsHeaders keeps the text from any
                                                // earlier .json.
                                                if (File.Exists(destPath2)) {
                                                    foundModsFile = true;
                                                    byte[] templateBytes = System.IO.File.ReadAllBytes(destPath2);
                                                    modsHeaders = System.Text.Encoding.UTF8.GetString(templateBytes);
                                                    // Each backslash-quote pair is removed entirely, not
                                                    // turned into a plain quote. For example, a\"b
                                                    // becomes ab.
                                                    modsHeaders = modsHeaders.Replace("\\\"", "");
                                                }

                                                // continue skips the folder test and parsing, so a
                                                // .json entry never becomes a record itself, even
                                                // when the extraction threw and was caught.
                                                continue;
                                            }
                                        }
                                        catch (Exception e) {
                                        }

                                        try {
                                            // The entry's own path is the default input to the
                                            // folder test.
                                            string entryfilepath = reader.Entry.Key;
                                            // For the one entry after a .json, the JSON text is
                                            // tested instead of the entry's path. The entry's own
                                            // data is still what gets extracted.
                                            if (foundModsFile) {
                                                foundModsFile = false;
                                                entryfilepath = modsHeaders;
                                            }

                                            // Archive keys separate parts with /. Cutting at the
                                            // last one leaves the folder part, so Mail/Inbox/item
                                            // gives Mail/Inbox. A key with no / is compared whole.
                                            int nIdx = entryfilepath.LastIndexOf('/');
                                            if (nIdx != -1)
                                                entryfilepath = entryfilepath.Substring(0, nIdx);
                                            // entrySaveLoc is selectedFolder followed by a
                                            // backslash. It serves as the prefix in the test
                                            // below.
                                            String entrySaveLoc = selectedFolder + @"\";
                                            // && binds tighter than ||. An exact, case-insensitive
                                            // match of the folder part counts only for entries
                                            // that are not directories. The prefix test stands on
                                            // its own and compares case. For example, with
                                            // selectedFolder Mail, the key Mail/item gives Mail
                                            // and matches.
                                            if (!reader.Entry.IsDirectory && string.Compare(entryfilepath, selectedFolder, true) == 0 || entryfilepath.IndexOf(entrySaveLoc, 0) == 0) {
                                                // The file name is built from status90 before it is
                                                // raised. A failed extraction leaves status90
                                                // unchanged, so the next entry reuses the same name.
                                                string destinationFilePath = destinationDirectory + @"\" + "email-" + status90.ToString() + @"-bin.eml";
                                                // An old file with this name is removed, so the
                                                // Exists check below reflects only this entry.
                                                if (File.Exists(destinationFilePath)) File.Delete(destinationFilePath);
                                                reader.WriteEntryToFile(destinationFilePath, new SharpCompress.Common.ExtractionOptions { Overwrite = true });
                                                if (File.Exists(destinationFilePath)) {
                                                    // status90 rises only when the extraction left a
                                                    // file. That keeps the numbering consecutive and the
                                                    // count equal to the items read.
                                                    ++status90;
                                                    byte[] templateBytes = System.IO.File.ReadAllBytes(destinationFilePath);
                                                    string aString = System.Text.Encoding.UTF8.GetString(templateBytes);

                                                    // Parse the lines into pieces. Entries are seperated by \r\n
                                                    string[] lines = System.Text.RegularExpressions.Regex.Split(aString, "\r\n");
                                                    // The same CRLF-then-LF rule applies as in the
                                                    // folder branch. A file with one CRLF anywhere is
                                                    // never split on a bare LF.
                                                    if (lines.Length <= 1)
                                                        lines = System.Text.RegularExpressions.Regex.Split(aString, "\n");
                                                    // A single-line entry yields no record, but it has
                                                    // already been extracted and counted in status90.
                                                    if (lines.Length > 1) {
                                                        // Only the second line is kept. RFC822Body and
                                                        // Headers read from it directly to get text that
                                                        // spans separators.
                                                        string todoString = lines[1];
                                                        // The line is split into alternating key-with-length
                                                        // and value pieces, and piece 0 is never read as a
                                                        // key.
                                                        lines = System.Text.RegularExpressions.Regex.Split(todoString, "###!");
                                                        string inboxfilename = String.Empty;
                                                        string outboxfilename = String.Empty;
                                                        string htmlfilename = String.Empty;
                                                        string rtffilename = String.Empty;
                                                        string officefilename = String.Empty;
                                                        string attachmentfilename = String.Empty;
                                                        string attachmentshortfilename = String.Empty;
                                                        string attachmentprettyfilename = String.Empty;
                                                        string msgfromname = String.Empty;
                                                        string messageid = String.Empty;
                                                        string from = String.Empty;
                                                        string received = String.Empty;
                                                        string inboxfolder = String.Empty;
                                                        string outboxfolder = String.Empty;
                                                        string sendtofolder = String.Empty;
                                                        string copysender = String.Empty;
                                                        string mto = String.Empty;
                                                        string to = String.Empty;
                                                        string cc = String.Empty;
                                                        string subject = String.Empty;
                                                        string mbody = String.Empty;
                                                        string body = String.Empty;
                                                        string rfc822body = String.Empty;
                                                        string mcc = String.Empty;
                                                        string ouid = String.Empty;
                                                        string bodyfile = String.Empty;
                                                        string headers = String.Empty;
                                                        string[] splitkeys = new string[Controls.Count];
                                                        string uid = String.Empty;
                                                        bool foundInboxfilename = false;
                                                        bool foundOutboxfilename = false;
                                                        bool foundSenderfilename = false;
                                                        bool foundHTMLfilename = false;
                                                        bool foundRTFfilename = false;
                                                        bool foundOfficefilename = false;
                                                        bool foundAttachmentfilename = false;
                                                        bool foundAttachmentshortfilename = false;
                                                        bool foundAttachmentprettyfilename = false;
                                                        bool foundMsgfromname = false;
                                                        bool foundSendername = false;
                                                        bool foundMessageid = false;
                                                        bool foundFrom = false;
                                                        bool foundReceived = false;
                                                        bool foundInboxfolder = false;
                                                        bool foundOutboxfolder = false;
                                                        bool foundSendtofolder = false;
                                                        bool foundCopysender = false;
                                                        bool foundTo = false;
                                                        bool foundMto = false;
                                                        bool foundCC = false;
                                                        bool foundSubject = false;
                                                        bool foundMbody = false;
                                                        bool foundBody = false;
                                                        bool foundRFC822body = false;
                                                        bool foundMcc = false;
                                                        bool foundOuid = false;
                                                        bool foundBodyfile = false;
                                                        bool foundHeaders = false;
                                                        bool foundSplitkeys = false;
                                                        bool foundUid = false;
                                                        // Set by any recognised key prefix, and this flag
                                                        // alone decides whether this entry adds a record.
                                                        bool occuranceFlag = false;
                                                        // As in the folder branch, value pieces are also
                                                        // tested as keys. A value starting with Subject, for
                                                        // example, is read as a Subject key if no Subject
                                                        // has been stored yet.
                                                        for (int jj = 1; jj < lines.Length; jj++) {
                                                            // One bad piece, such as a key with no piece after
                                                            // it or a negative length, is skipped. The loop
                                                            // carries on with the next piece.
                                                            try {
                                                                // The length rule is the same as in the folder
                                                                // branch. InboxFilename2 over the piece xyz stores
                                                                // xy, because 2 < 3, while InboxFilename3 over the
                                                                // same piece stores nothing.
                                                                if (lines[jj].IndexOf("InboxFilename", 0) == 0 && !foundInboxfilename) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("InboxFilename", "");
                                                                    int StoreNumber = 0;
                                                                    int.TryParse(storeNumberString, out StoreNumber);
                                                                    // A key that fails this test leaves its flag false,
                                                                    // so a later piece with the same key still gets a
                                                                    // chance.
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        inboxfilename = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundInboxfilename = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("OutboxFilename", 0) == 0 && !foundOutboxfilename) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("OutboxFilename", "");
                                                                    int StoreNumber = 0;
                                                                    bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        outboxfilename = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundOutboxfilename = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("SenderFilename", 0) == 0 && !foundSenderfilename) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("SenderFilename", "");
                                                                    int StoreNumber = 0;
                                                                    bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        string SenderFilename = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundSenderfilename = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Htmlfilename", 0) == 0 && !foundHTMLfilename) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Htmlfilename", "");
                                                                    int StoreNumber = 0;
                                                                    int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        htmlfilename = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundHTMLfilename = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Rtffilename", 0) == 0 && !foundRTFfilename) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Rtffilename", "");
                                                                    int StoreNumber = 0;
                                                                    bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        rtffilename = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundRTFfilename = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Officefilename", 0) == 0 && !foundOfficefilename) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Officefilename", "");
                                                                    int StoreNumber = 0;
                                                                    int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        officefilename = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundOfficefilename = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Attachmentfilename", 0) == 0 && !foundAttachmentfilename) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Attachmentfilename", "");
                                                                    int StoreNumber = 0;
                                                                    bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        attachmentfilename = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundAttachmentfilename = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Attachmentshortfilename", 0) == 0 && !foundAttachmentshortfilename) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Attachmentshortfilename", "");
                                                                    int StoreNumber = 0;
                                                                    int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        attachmentshortfilename = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundAttachmentshortfilename = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Attachmentprettyfilename", 0) == 0 && !foundAttachmentprettyfilename) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Attachmentprettyfilename", "");
                                                                    int StoreNumber = 0;
                                                                    bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        attachmentprettyfilename = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundAttachmentprettyfilename = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Msgfromname", 0) == 0 && !foundMsgfromname) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Msgfromname", "");
                                                                    int StoreNumber = 0;
                                                                    int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        msgfromname = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundMsgfromname = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Sendername", 0) == 0 && !foundSendername) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Sendername", "");
                                                                    int StoreNumber = 0;
                                                                    bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        string Sendername = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundSendername = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Messageid", 0) == 0 && !foundMessageid) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Messageid", "");
                                                                    int StoreNumber = 0;
                                                                    int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        messageid = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundMessageid = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("From", 0) == 0 && !foundFrom) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("From", "");
                                                                    int StoreNumber = 0;
                                                                    bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        from = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundFrom = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Received", 0) == 0 && !foundReceived) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Received", "");
                                                                    int StoreNumber = 0;
                                                                    bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        received = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundReceived = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Inboxfolder", 0) == 0 && !foundInboxfolder) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Inboxfolder", "");
                                                                    int StoreNumber = 0;
                                                                    int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        inboxfolder = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundInboxfolder = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Outboxfolder", 0) == 0 && !foundOutboxfolder) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Outboxfolder", "");
                                                                    int StoreNumber = 0;
                                                                    bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        outboxfolder = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundOutboxfolder = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Sendtofolder", 0) == 0 && !foundSendtofolder) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Sendtofolder", "");
                                                                    int StoreNumber = 0;
                                                                    int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        sendtofolder = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundSendtofolder = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Copysender", 0) == 0 && !foundCopysender) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Copysender", "");
                                                                    int StoreNumber = 0;
                                                                    bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        copysender = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundCopysender = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("To", 0) == 0 && !foundTo) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("To", "");
                                                                    int StoreNumber = 0;
                                                                    int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        to = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundTo = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Mto", 0) == 0 && !foundMto) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Mto", "");
                                                                    int StoreNumber = 0;
                                                                    bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        mto = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundMto = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Cc", 0) == 0 && !foundCC) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Cc", "");
                                                                    int StoreNumber = 0;
                                                                    int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        cc = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundCC = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Subject", 0) == 0 && !foundSubject) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Subject", "");
                                                                    int StoreNumber = 0;
                                                                    int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        subject = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundSubject = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("MBody", 0) == 0 && !foundMbody) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("MBody", "");
                                                                    int StoreNumber = 0;
                                                                    bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        mbody = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundMbody = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Body", 0) == 0 && lines[jj].IndexOf("Bodyfile", 0) != 0 && !foundBody) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Body", "");
                                                                    int StoreNumber = 0;
                                                                    bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        body = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundBody = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("RFC822Body", 0) == 0 && !foundRFC822body) {
                                                                    occuranceFlag = true;
                                                                    // A failure here leaves rfc822body empty, and the
                                                                    // fallback after this try then tries the next piece.
                                                                    try {
                                                                        string storeNumberString = lines[jj].Replace("RFC822Body", "");
                                                                        int StoreNumber = 0;
                                                                        int.TryParse(storeNumberString, out StoreNumber);
                                                                        // For example, RFC822Body8###! is 15 characters, and
                                                                        // the value begins right after it.
                                                                        String searchText = lines[jj];
                                                                        searchText += "###!";
                                                                        int WhereAt = todoString.IndexOf(searchText, 0);
                                                                        if (WhereAt != -1) {
                                                                            // Reads 100 characters of headroom past the declared
                                                                            // length when that much remains after the key. A
                                                                            // span running past the end throws, and
                                                                            // the catch leaves the value empty for the fallback
                                                                            // below.
                                                                            if (WhereAt + searchText.Length + StoreNumber + 100 < todoString.Length)
                                                                                rfc822body = todoString.Substring(WhereAt + searchText.Length, StoreNumber + 100);
                                                                            else
                                                                                rfc822body = todoString.Substring(WhereAt + searchText.Length, StoreNumber);
                                                                            String newline = "addcrlfaddcrlf" + System.Environment.NewLine;
                                                                            rfc822body = rfc822body.Replace("addcrlf\r\n", newline);
                                                                            String TailIgnore = "\"addcrlf";
                                                                            rfc822body = rfc822body.Replace(TailIgnore, "\"");
                                                                            // For example, with length 8, the 108 characters
                                                                            // read shrink by 14 when two quote-addcrlf pairs are
                                                                            // replaced, leaving 94, and the cut then keeps 8.
                                                                            if (rfc822body.Length > StoreNumber)
                                                                                rfc822body = rfc822body.Substring(0, StoreNumber);
                                                                            foundRFC822body = true;
                                                                        }
                                                                    }
                                                                    catch (Exception e) {
                                                                    }

                                                                    // When the next piece can't hold the declared
                                                                    // length, nothing is stored. foundRFC822body stays
                                                                    // false, so a later RFC822Body key can still fill
                                                                    // it.
                                                                    if (rfc822body.Length <= 0) {
                                                                        string storeNumberString = lines[jj].Replace("RFC822Body", "");
                                                                        int StoreNumber = 0;
                                                                        int.TryParse(storeNumberString, out StoreNumber);
                                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                                            rfc822body = lines[jj + 1].Substring(0, StoreNumber);
                                                                            foundRFC822body = true;
                                                                        }

                                                                    }
                                                                } else if (lines[jj].IndexOf("Mcc", 0) == 0 && !foundMcc) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Mcc", "");
                                                                    int StoreNumber = 0;
                                                                    int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        mcc = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundMcc = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Ouid", 0) == 0 && !foundOuid) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Ouid", "");
                                                                    int StoreNumber = 0;
                                                                    bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        ouid = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundOuid = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Bodyfile", 0) == 0 && !foundBodyfile) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Bodyfile", "");
                                                                    int StoreNumber = 0;
                                                                    int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        bodyfile = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundBodyfile = true;
                                                                    }
                                                                } else if (lines[jj].IndexOf("Headers", 0) == 0 && !foundHeaders) {
                                                                    occuranceFlag = true;
                                                                    try {
                                                                        string storeNumberString = lines[jj].Replace("Headers", "");
                                                                        int StoreNumber = 0;
                                                                        int.TryParse(storeNumberString, out StoreNumber);
                                                                        String searchText = lines[jj];
                                                                        searchText += "###!";
                                                                        // Only the first occurrence of the key piece plus
                                                                        // separator is found.
                                                                        int WhereAt = todoString.IndexOf(searchText, 0);
                                                                        if (WhereAt != -1) {
                                                                            // The extra 100 characters are read only when they
                                                                            // fit in the line. Otherwise exactly the declared
                                                                            // length is read, and a declared length past the end
                                                                            // throws.
                                                                            if (WhereAt + searchText.Length + StoreNumber + 100 < todoString.Length)
                                                                                headers = todoString.Substring(WhereAt + searchText.Length, StoreNumber + 100);
                                                                            else
                                                                                headers = todoString.Substring(WhereAt + searchText.Length, StoreNumber);
                                                                            String newline = "addcrlfaddcrlf" + System.Environment.NewLine;
                                                                            headers = headers.Replace("addcrlf\r\n", newline);
                                                                            String TailIgnore = "\"addcrlf";
                                                                            headers = headers.Replace(TailIgnore, "\"");
                                                                            if (headers.Length > StoreNumber)
                                                                                headers = headers.Substring(0, StoreNumber);
                                                                            foundHeaders = true;
                                                                        }
                                                                    }
                                                                    catch (Exception e) {
                                                                    }

                                                                    // Empty headers after the direct read sends control
                                                                    // to the piece-based fallback.
                                                                    if (headers.Length <= 0) {
                                                                        string storeNumberString = lines[jj].Replace("Headers", "");
                                                                        int StoreNumber = 0;
                                                                        int.TryParse(storeNumberString, out StoreNumber);
                                                                        // When the next piece is longer than the declared
                                                                        // length, its start is taken as the value.
                                                                        if (StoreNumber < lines[jj + 1].Length) {
                                                                            headers = lines[jj + 1].Substring(0, StoreNumber);
                                                                            foundHeaders = true;
                                                                        } else {
                                                                            // For example, with length 5 and pieces ab, an empty
                                                                            // piece and cdefg, the text grows to 2, 2, then 7
                                                                            // characters, and the cut below keeps abcde. Running
                                                                            // out of pieces throws into the piece catch with the
                                                                            // text gathered so far kept.
                                                                            for (int next = jj + 1; headers.Length < StoreNumber; next++)
                                                                                headers += lines[next];
                                                                            if (headers.Length > StoreNumber)
                                                                                headers = headers.Substring(0, StoreNumber);
                                                                            foundHeaders = true;
                                                                        }

                                                                        // These replacements come after the cut, so the
                                                                        // stored headers can end up shorter than the
                                                                        // declared length.
                                                                        String newline = "addcrlfaddcrlf" + System.Environment.NewLine;
                                                                        headers = headers.Replace("addcrlf\r\n", newline);
                                                                        String TailIgnore = "\"addcrlf";
                                                                        headers = headers.Replace(TailIgnore, "\"");
                                                                    }
                                                                } else if (lines[jj].IndexOf("Splitkeys", 0) == 0 && !foundSplitkeys) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Splitkeys", "");
                                                                    int StoreNumber = 0;
                                                                    bool ok = int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        foundSplitkeys = true;
                                                                        string splitkeysText = lines[jj + 1].Substring(0, StoreNumber);
                                                                        // Adjacent separators give empty parts. For example,
                                                                        // a||||||b gives a, an empty part, then b.
                                                                        splitkeys = System.Text.RegularExpressions.Regex.Split(splitkeysText, @"\|\|\|");
                                                                    }
                                                                } else if (lines[jj].IndexOf("Uid", 0) == 0 && !foundUid) {
                                                                    occuranceFlag = true;
                                                                    string storeNumberString = lines[jj].Replace("Uid", "");
                                                                    int StoreNumber = 0;
                                                                    int.TryParse(storeNumberString, out StoreNumber);
                                                                    if (StoreNumber < lines[jj + 1].Length) {
                                                                        uid = lines[jj + 1].Substring(0, StoreNumber);
                                                                        foundUid = true;
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception e) {
                                                            }
                                                        }

                                                        // dump results
                                                        try {
                                                            // An entry whose second line held no known key adds
                                                            // nothing, even though it was extracted and counted.
                                                            if (occuranceFlag && w != null) {
                                                                String vcfString =
                                                                    "BEGIN:vCard\r\nVERSION:2.1\r\n";
                                                                // The short form needs both flags. For example, uid
                                                                // abc with splitkeys p|||q writes UID:abc, N:abc and
                                                                // X-EMAIL;HOME=YES:pq, and then goes straight to FN.
                                                                if (foundSplitkeys && foundUid != false) {
                                                                    vcfString += "UID:";
                                                                    vcfString += uid;
                                                                    vcfString += "\r\n";
                                                                    vcfString +=
                                                                        "N:";
                                                                    vcfString += uid;
                                                                    vcfString += "\r\n";
                                                                    vcfString += "X-EMAIL;HOME=YES:";
                                                                    // The parts are joined with no separator between
                                                                    // them.
                                                                    foreach (string vcfLine in splitkeys) {
                                                                        vcfString += vcfLine;
                                                                    }
                                                                    vcfString += "\r\n";
                                                                } else {
                                                                    // UID is written only when one of these five fields
                                                                    // is non-empty. With only from x, it reads
                                                                    // UID:;;;x;.
                                                                    if (msgfromname.Length > 0 || attachmentshortfilename.Length > 0 ||
                                                                        attachmentprettyfilename.Length > 0 || from.Length > 0 || messageid.Length > 0) {
                                                                        vcfString += "UID:";
                                                                        vcfString += msgfromname;
                                                                        vcfString += ";";
                                                                        vcfString += attachmentshortfilename;
                                                                        vcfString += ";";
                                                                        vcfString += attachmentprettyfilename;
                                                                        vcfString += ";";
                                                                        vcfString += from;
                                                                        vcfString += ";";
                                                                        vcfString += messageid;
                                                                        vcfString += "\r\n";
                                                                    }

                                                                    // N is always present in this form. With only from
                                                                    // x, it reads N:x;;;;.
                                                                    vcfString +=
                                                                        "N:";
                                                                    vcfString += from;
                                                                    vcfString += ";";
                                                                    vcfString += attachmentshortfilename;
                                                                    vcfString += ";";
                                                                    vcfString += attachmentprettyfilename;
                                                                    vcfString += ";";
                                                                    vcfString += msgfromname;
                                                                    vcfString += ";";
                                                                    vcfString += messageid;
                                                                    vcfString += "\r\n";
                                                                    if (outboxfilename.Length > 0) {
                                                                        vcfString += "X-OUTBOXFILENAME:";
                                                                        vcfString += outboxfilename;
                                                                        vcfString += "\r\n";
                                                                    }

                                                                    if (ouid.Length > 0) {
                                                                        vcfString +=
                                                                            "X-OUID:";
                                                                        vcfString += ouid;
                                                                        vcfString += "\r\n";
                                                                    }

                                                                    if (htmlfilename.Length > 0) {
                                                                        vcfString += "X-HTMLFILE:";
                                                                        vcfString += htmlfilename;
                                                                        vcfString += "\r\n";
                                                                    }

                                                                    if (rtffilename.Length > 0) {
                                                                        vcfString += "X-RTFFILE:";
                                                                        vcfString += rtffilename;
                                                                        vcfString += "\r\n";
                                                                    }

                                                                    if (officefilename.Length > 0) {
                                                                        vcfString += "X-OFFICEFILE:";
                                                                        vcfString += officefilename;
                                                                        vcfString += "\r\n";
                                                                    }

                                                                    if (bodyfile.Length > 0) {
                                                                        vcfString += "X-BODYFILE:";
                                                                        vcfString += bodyfile;
                                                                        vcfString += "\r\n";
                                                                    }

                                                                    // mbody is written inside X-MTO but cannot make the
                                                                    // line appear on its own.
                                                                    if (cc.Length > 0 || body.Length > 0 || subject.Length > 0 || mto.Length > 0) {
                                                                        vcfString += "X-MTO:";
                                                                        vcfString += ";";
                                                                        vcfString += body;
                                                                        vcfString += ";";
                                                                        vcfString += cc;
                                                                        vcfString += ";";
                                                                        vcfString += mbody;
                                                                        vcfString += ";";
                                                                        vcfString += subject;
                                                                        vcfString += ";";
                                                                        vcfString += mto;
                                                                        vcfString += ";";
                                                                        vcfString += "\r\n";
                                                                    }

                                                                    // to is written inside X-TO-ADRESS but cannot make
                                                                    // the line appear on its own.
                                                                    if (outboxfolder.Length > 0 || copysender.Length > 0 ||
                                                                        sendtofolder.Length > 0 || inboxfolder.Length > 0) {
                                                                        vcfString += "X-TO-ADRESS:";
                                                                        vcfString += ";";
                                                                        vcfString += to;
                                                                        vcfString += ";";
                                                                        vcfString += outboxfolder;
                                                                        vcfString += ";";
                                                                        vcfString += copysender;
                                                                        vcfString += ";";
                                                                        vcfString += sendtofolder;
                                                                        vcfString += ";";
                                                                        vcfString += inboxfolder;
                                                                        vcfString += ";";
                                                                        vcfString += "\r\n";
                                                                    }

                                                                    if (rfc822body.Length > 0) {
                                                                        vcfString += "X-RFC822BODY:";
                                                                        vcfString += rfc822body;
                                                                        vcfString += "\r\n";
                                                                    }

                                                                    if (mcc.Length > 0) {
                                                                        vcfString += "X-MCC:";
                                                                        vcfString += mcc;
                                                                        vcfString += "\r\n";
                                                                    }

                                                                    // attachmentfilename uses the same property name as
                                                                    // the splitkeys line of the short form.
                                                                    if (attachmentfilename.Length > 0) {
                                                                        vcfString += "X-EMAIL;HOME=YES:";
                                                                        vcfString += attachmentfilename;
                                                                        vcfString += "\r\n";
                                                                    }

                                                                    if (headers.Length > 0) {
                                                                        vcfString += "X-HEADERS:";
                                                                        vcfString += headers;
                                                                        vcfString += "\r\n";
                                                                    }

                                                                    if (inboxfilename.Length > 0) {
                                                                        vcfString += "X-INBOXFILENAME:";
                                                                        vcfString += inboxfilename;
                                                                        vcfString += "\r\n";
                                                                    }
                                                                }

                                                                // FN is always empty, in both record forms.
                                                                vcfString += "FN:";
                                                                vcfString += "\r\n";
                                                                vcfString += "END:vCard\r\n";
                                                                // The numbers in these Write calls are format
                                                                // arguments, not lengths. Each call writes its whole
                                                                // string literal.
                                                                w.Write("M", 43);
                                                                w.Write("\r\n", 2);
                                                                w.Write("OUT:", 9);
                                                                // This builds the same OUT value as in the folder
                                                                // branch: name$short, name$, short, or the
                                                                // attachment file name cut before its first @.
                                                                if (msgfromname.Length > 0 || attachmentshortfilename.Length > 0) {
                                                                    if (msgfromname.Length > 0) {
                                                                        w.Write(msgfromname);
                                                                        w.Write("$", 2);
                                                                    }

                                                                    if (attachmentshortfilename.Length > 0)
                                                                        w.Write(attachmentshortfilename);
                                                                } else if (attachmentfilename.Length > 0) {
                                                                    // IndexOf('@') finds the first @, so only the part
                                                                    // before it is written.
                                                                    int atSign = attachmentfilename.IndexOf('@');
                                                                    if (atSign != -1) {
                                                                        string subString = attachmentfilename.Substring(0, atSign);
                                                                        w.Write(subString);
                                                                    } else
                                                                        w.Write(attachmentfilename);
                                                                }

                                                                w.Write("\r\n", 2);
                                                                // The NAME line carries the full attachmentfilename,
                                                                // including any @ part.
                                                                if (attachmentfilename.Length > 0) {
                                                                    w.Write("NAME:", 4);
                                                                    w.Write(attachmentfilename);
                                                                    w.Write("\r\n", 2);
                                                                }

                                                                // DATE: and FROM: "sender" are fixed text and do not
                                                                // depend on the parsed fields.
                                                                string headerLine = "DATE:";
                                                                w.Write(headerLine, headerLine.Length);
                                                                w.Write("\r\n", 2);
                                                                headerLine = "FROM:";
                                                                w.Write(headerLine, headerLine.Length);
                                                                w.Write("\"", 1);
                                                                w.Write("sender", 5);
                                                                w.Write("\"", 1);
                                                                w.Write("\r\n", 2);
                                                                w.Write("\r\n", 2);
                                                                // The record is written after the blank line that
                                                                // ends the preamble, followed by one more CRLF.
                                                                w.Write(vcfString);
                                                                w.Write("\r\n", 2);
                                                            }
                                                        }
                                                        catch (Exception e) {
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception e) {
                                        }
                                    }
                                    catch (Exception e) {
                                    }
                                }
                            }
                            catch (Exception e) {
                            }
                        }
                    }
                }
                catch (Exception e) {
                }

                // Close flushes buffered text and releases the file. It runs after the scan's
                // catch, so records written before a failure are kept. It is skipped only when
                // deleting the old file or opening the writer failed.
                w.Close();
            }
            catch (Exception e) {
            }
        }
    }
}
