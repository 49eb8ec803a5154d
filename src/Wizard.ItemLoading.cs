/*
 * Builds the rows of the lvItems list from the source the user picked. That source is one of four:
 * a calendar text export, a contact text export, numbered folders of mail files, or an archive
 * read entry by entry through SharpCompress. LoadSortedItems is the single driver. It resets
 * per-load state, calls SetLoadingStatus(null, 0), runs exactly one branch, and always finishes
 * with SetFormControls and SetLoadingStatus(null, -1). Each branch parses items with Aspose.Email
 * and hands each row to AddCalendarItem, AddContactItem or AddInboxItem, then appends that row's
 * backing file path and serial to arrSortedItems and sortedsrl. The running serial i, the
 * stopRequested flag and lblTotalItems are shared by all branches, and IsPathInsideFolder lets the
 * archive branch skip attachment copies whose resolved path falls outside its extraction folder.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

using Aspose.Email;
using Aspose.Email.Mapi;


using Aspose.Email.Calendar;


using System.Security.Cryptography;

using SharpCompress.Readers;

namespace QuadeRio
{
    using NestedA;

    public partial class Wizard : Form
    {
        /// <summary>
        /// Returns true when filePath, once made absolute, lies under folder. Both paths go through
        /// Path.GetFullPath, so relative segments such as .. are resolved before they are compared.
        /// Any exception from path resolution makes the answer false rather than propagating, and
        /// that includes a null argument or an invalid path character.
        /// </summary>
        private static bool IsPathInsideFolder(string folder, string filePath)
        {
            try
            {
                string baseFull = Path.GetFullPath(folder);
                // Appending the separator makes the prefix test match whole folder names only.
                // With folder C:\tmp\store, the file C:\tmp\store\a.txt starts with C:\tmp\store\
                // and passes. The file C:\tmp\store2\a.txt does not start with it, so it fails
                // even though it shares the first characters.
                if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    baseFull += Path.DirectorySeparatorChar;

                // The comparison ignores case, matching the case-insensitive file system this form
                // targets. A path equal to the folder itself, without a trailing file name, lacks
                // the added separator and therefore returns false.
                return Path.GetFullPath(filePath).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                // The bare catch turns every failure into a negative answer. The only caller then
                // skips the entry.
                return false;
            }
        }

        /// <summary>
        /// Fills lvItems from one of three source shapes. When openedFromFolder is set, the shapes
        /// are a calendar export, a contact export, or numbered mail folders. Otherwise they are
        /// the same two exports or an archive. Every added row appends its file path to
        /// arrSortedItems and its serial i to sortedsrl, so the list view, arrSortedItems and
        /// sortedsrl grow together. Errors inside an item skip that item only, and an error
        /// anywhere else still runs SetFormControls.
        /// </summary>
        private void LoadSortedItems()
        {
            // Everything below runs inside this try so that a failure in any branch still reaches
            // the catch at the end. That catch restores the loading status and the form controls.
            // Rows already added before the failure stay in the list.
            try
            {
                // arrTempMsgs is emptied before any branch runs. The archive task branch reads
                // from it only when its Count is above zero, so anything it finds must have been
                // added during this load by calls made below.
                arrTempMsgs.Clear();
                // tasksLoaded starts false on every load and is set true only when the archive
                // branch meets an entry that ParseTaskFile reports as type 15.
                tasksLoaded = false;
                // iTotalCalendars is reset here and not otherwise read or written in this method.
                iTotalCalendars = 0;

                // sPath holds the temp file that the calendar and contact branches read. In the
                // archive branch it stays empty.
                string sPath = string.Empty;
                string subject;
                MapiMessage Msg;
                MailMessage eml;

                // i is the one serial counter for the whole load. Each branch increments it before
                // adding a row, so the first row gets serial 1. The archive branch also builds
                // temp file names from it, so those names follow the serial sequence.
                int i = 0;
                string currFile = string.Empty;

                // Paired with SetLoadingStatus(null, -1) at the end of both the normal path and
                // the catch path.
                SetLoadingStatus(null, 0);

                // openedFromFolder picks one of two trees. In each tree the calendar and contact
                // branches are the same procedure. Only the final fallback differs: numbered mail
                // folders here, and an archive read from sourceFilePath in the else tree.
                if (openedFromFolder == true)
                {
                    // Calendars
                    if (selectedFolder.ToLower().EndsWith(A.A_15()) == true || folderType == 2)
                    {
                        // This branch is taken when the lowercased selectedFolder ends with the
                        // value from A.A_15(), or when folderType is 2. The temp file path is
                        // built from the system temp directory and three fixed parts, so every
                        // load reuses the same name.
                        sPath = Path.GetTempPath();

                        sPath = sPath + A.A_16() + A.A_17() + A.A_18();

                        // Any file left from an earlier load is deleted before
                        // CreateCalendarIcsFile(-1) runs. Because of this, the read below sees
                        // only what that call produced. If no file appears, ReadAllBytes throws
                        // and the catch around this branch ends it with no rows.
                        if (File.Exists(sPath)) File.Delete(sPath);

                        CreateCalendarIcsFile(-1);

                        // stopRequested is cleared here, before the loop that checks it, so a stop
                        // set during an earlier operation does not end this scan at once. The
                        // contact and mail branches do not clear it.
                        stopRequested = false;

                        try
                        {
                            currFile = sPath;

                            // The extension check runs on the path just built. If it does not
                            // match, nothing is read and the branch adds no rows.
                            if (currFile.ToLower().EndsWith(A.A_19()) == true)
                            {
                                byte[] fileData2 = System.IO.File.ReadAllBytes(currFile);
                                // The whole file is decoded as UTF-8 into one string. The loop
                                // then consumes that string from the front, one block at a time.
                                string buff2 = System.Text.Encoding.UTF8.GetString(fileData2);

                                bool exit1 = true;

                                // exit1 is never set false. The loop ends only through a break: a
                                // stop request, no start marker left, or a start marker with no
                                // end marker after it. Exceptions in one block are swallowed by
                                // the inner catch, and the loop moves on.
                                while (exit1 == true)
                                {
                                    try
                                    {
                                        if (stopRequested == true) { break; }

                                        // The search always starts at index 0 because the text
                                        // before the current block has already been removed from
                                        // buff2.
                                        int vCardBlockFrom = buff2.IndexOf(A.A_20(), 0);

                                        if (vCardBlockFrom == -1) { break; }

                                        int vCardBlockTo = buff2.IndexOf(A.A_21(), vCardBlockFrom);

                                        if (vCardBlockTo == -1) { break; }
                                        // The block runs from the start marker up to, but not
                                        // including, the end marker. The end marker is searched
                                        // from the start marker's position, so an end marker that
                                        // appears earlier in the buffer is ignored.
                                        String t1 = buff2.Substring(vCardBlockFrom, vCardBlockTo - vCardBlockFrom);

                                        // Only the text before the end marker is removed, so the
                                        // end marker stays at the front of buff2. For a buffer S1E
                                        // S2E, with S and E as the markers, the first pass takes
                                        // S1 and leaves E S2E. The next search then finds S at
                                        // index 2 and takes S2.
                                        buff2 = buff2.Remove(0, vCardBlockTo);

                                        string path11 = Path.GetTempPath();
                                        // Every block is written to the same fixed temp path and
                                        // overwritten each pass, so only the last block remains on
                                        // disk after the loop.
                                        path11 = path11 + A.A_22() + A.A_23();

                                        if (System.IO.File.Exists(path11)) System.IO.File.Delete(path11);

                                        System.IO.File.WriteAllBytes(path11, System.Text.Encoding.UTF8.GetBytes(t1));

                                        if (System.IO.File.Exists(path11))
                                        {
                                            // If Appointment.Load throws, the inner catch skips
                                            // the block before i is incremented. Serials therefore
                                            // stay contiguous across blocks that fail to parse:
                                            // blocks 1 and 3 that load become serials 1 and 2.
                                            Appointment app1 = Appointment.Load(path11);

                                            // is object is a null test, so a null result adds no
                                            // row and uses no serial.
                                            if (app1 is object)
                                            {
                                                i = i + 1;
                                                // The row shows the appointment's Description as
                                                // SenderName and its Summary as Subject. The dates
                                                // are formatted with DateTime.ToString, which
                                                // follows the current culture.
                                                CalendarClass calendarItem = new CalendarClass { SenderName = app1.Description, Serial = i.ToString(), Subject = app1.Summary, StartingDate = app1.StartDate.ToString(), EndingDate = app1.EndDate.ToString() };
                                                AddCalendarItem(calendarItem, i);
                                                // Every calendar row stores the same path, the whole
                                                // temp file, in arrSortedItems. Rows are told apart
                                                // only by the serial stored in sortedsrl at the same
                                                // position.
                                                arrSortedItems.Add(currFile);
                                                sortedsrl.Add(i);
                                                // The count shown comes from lvItems.Items.Count
                                                // rather than from i, so it reflects the rows
                                                // actually present in the list view.
                                                lblTotalItems.Text = A.A_24() + lvItems.Items.Count;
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
                    else if (selectedFolder.ToLower().EndsWith(A.A_25()) == true || selectedFolder.ToLower().EndsWith(A.A_26()) == true || selectedFolder.ToLower().EndsWith(A.A_27()) == true || folderType == 3)
                    {
                        // This branch is taken when the lowercased selectedFolder ends with one of
                        // three values, or when folderType is 3. As in the calendar branch, the
                        // earlier temp file is deleted so that only what CreateVcfFile produces is
                        // read. A missing file ends the branch through its catch.
                        sPath = Path.GetTempPath();

                        sPath = sPath + A.A_28() + A.A_29();

                        if (File.Exists(sPath)) File.Delete(sPath);

                        CreateVcfFile();

                        currFile = sPath;
                        try
                        {
                            if (currFile.ToLower().EndsWith(A.A_30()) == true)
                            {
                                byte[] fileData2 = File.ReadAllBytes(currFile);
                                string buff2 = System.Text.Encoding.UTF8.GetString(fileData2);

                                bool exit1 = true;

                                // Unlike the calendar loop, this loop has no try around the block
                                // split and the temp write. An exception in those steps ends the
                                // whole scan through the branch's catch. Only the parsing of each
                                // block below is guarded per item.
                                while (exit1 == true)
                                {
                                    if (stopRequested == true) { break; }

                                    int vCardBlockFrom = buff2.IndexOf(A.A_31(), 0);

                                    if (vCardBlockFrom == -1) { break; }

                                    int vCardBlockTo = buff2.IndexOf(A.A_32(), vCardBlockFrom);

                                    if (vCardBlockTo == -1) { break; }
                                    String t1 = buff2.Substring(vCardBlockFrom, vCardBlockTo - vCardBlockFrom);

                                    // This uses the same consumption scheme as the calendar loop:
                                    // the end marker stays at the front of buff2 and is passed
                                    // over by the next start-marker search.
                                    buff2 = buff2.Remove(0, vCardBlockTo);

                                    string path11 = Path.GetTempPath();
                                    path11 = path11 + A.A_33() + A.A_34();

                                    if (System.IO.File.Exists(path11)) System.IO.File.Delete(path11);

                                    System.IO.File.WriteAllBytes(path11, System.Text.Encoding.UTF8.GetBytes(t1));

                                    if (System.IO.File.Exists(path11))
                                    {
                                        try
                                        {
                                            ContactsClass newContact = new ContactsClass();
                                            // i is incremented before MapiContact.FromVCard, so a
                                            // block that fails to parse still uses a serial. If
                                            // blocks 1 and 3 parse and block 2 throws, the rows
                                            // get serials 1 and 3. The failed block adds nothing
                                            // to arrSortedItems or sortedsrl.
                                            i = i + 1;
                                            Aspose.Email.Mapi.MapiContact entry = MapiContact.FromVCard(path11, System.Text.Encoding.UTF8);
                                            // These two reads are outside the per-field tries. If
                                            // NameInfo or ProfessionalInfo throws, the catch below
                                            // drops the whole contact.
                                            String fullname = entry.NameInfo.DisplayName;
                                            String cmpname = entry.ProfessionalInfo.CompanyName;

                                            string emailAdd = string.Empty;
                                            string test1 = string.Empty;
                                            string test2 = string.Empty;
                                            string test3 = string.Empty;

                                            #region Email

                                            // Each address is read in its own try, so a missing
                                            // Email1 object does not stop Email2 or Email3 from
                                            // being read. Convert.ToString of a null string
                                            // returns null, and the checks below turn that null
                                            // into an empty string.
                                            try
                                            {
                                                test1 = Convert.ToString(entry.ElectronicAddresses.Email1.EmailAddress);
                                            }
                                            catch { }
                                            try
                                            {
                                                test2 = Convert.ToString(entry.ElectronicAddresses.Email2.EmailAddress);
                                            }
                                            catch { }
                                            try
                                            {
                                                test3 = Convert.ToString(entry.ElectronicAddresses.Email3.EmailAddress);
                                            }
                                            catch { }

                                            if (test1 == null) test1 = string.Empty;
                                            if (test2 == null) test2 = string.Empty;
                                            if (test3 == null) test3 = string.Empty;

                                            // The eight cases join the non-empty addresses in the
                                            // order 1, 2, 3, with the values from A.A_35() to
                                            // A.A_39() placed between them. For example, with only
                                            // Email1 and Email3 present, the result is Email1,
                                            // then A.A_38(), then Email3. With none present, the
                                            // result stays empty.
                                            if (test1 != string.Empty && test2 != string.Empty && test3 != string.Empty)
                                            {
                                                string[] arr1 = new string[] { Convert.ToString(entry.ElectronicAddresses.Email1.EmailAddress), A.A_35(),
                                                    Convert.ToString(entry.ElectronicAddresses.Email2.EmailAddress), A.A_36(),
                                                    Convert.ToString(entry.ElectronicAddresses.Email3.EmailAddress)};

                                                emailAdd = String.Concat(arr1);
                                            }
                                            else if (test1 != string.Empty && test2 != string.Empty && test3 == string.Empty)
                                                emailAdd = Convert.ToString(entry.ElectronicAddresses.Email1.EmailAddress) + A.A_37() +
                                                    Convert.ToString(entry.ElectronicAddresses.Email2.EmailAddress);
                                            else if (test1 != string.Empty && test2 == string.Empty && test3 != string.Empty)
                                                emailAdd = Convert.ToString(entry.ElectronicAddresses.Email1.EmailAddress) + A.A_38() +
                                                    Convert.ToString(entry.ElectronicAddresses.Email3.EmailAddress);
                                            else if (test1 == string.Empty && test2 != string.Empty && test3 != string.Empty)
                                                emailAdd = Convert.ToString(entry.ElectronicAddresses.Email2.EmailAddress) + A.A_39() +
                                                    Convert.ToString(entry.ElectronicAddresses.Email3.EmailAddress);
                                            else if (test1 != string.Empty && test2 == string.Empty && test3 == string.Empty)
                                                emailAdd = Convert.ToString(entry.ElectronicAddresses.Email1.EmailAddress);
                                            else if (test1 == string.Empty && test2 != string.Empty && test3 == string.Empty)
                                                emailAdd = Convert.ToString(entry.ElectronicAddresses.Email2.EmailAddress);
                                            else if (test1 == string.Empty && test2 == string.Empty && test3 != string.Empty)
                                                emailAdd = Convert.ToString(entry.ElectronicAddresses.Email3.EmailAddress);
                                            else if (test1 == string.Empty && test2 == string.Empty && test3 == string.Empty)
                                                emailAdd = string.Empty;

                                            #endregion

                                            string jt = string.Empty;
                                            string ws = string.Empty;
                                            string baddr = string.Empty;
                                            string tel1 = string.Empty;
                                            string tel2 = string.Empty;

                                            try
                                            {
                                                jt = entry.ProfessionalInfo.Title;
                                            }
                                            catch { }
                                            try
                                            {
                                                ws = entry.PersonalInfo.BusinessHomePage;
                                            }
                                            catch { }
                                            try
                                            {
                                                baddr = entry.PhysicalAddresses.WorkAddress.Address;
                                            }
                                            catch { }
                                            try
                                            {
                                                tel1 = Convert.ToString(entry.Telephones.BusinessTelephoneNumber);
                                            }
                                            catch { }
                                            try
                                            {
                                                tel2 = Convert.ToString(entry.Telephones.Business2TelephoneNumber);
                                            }
                                            catch { }

                                            string balltel = string.Empty;
                                            if (tel1 == null) tel1 = string.Empty;
                                            if (tel2 == null) tel2 = string.Empty;

                                            // This follows the same pattern for the two business
                                            // numbers. Both present are joined by the value from
                                            // A.A_40(). A single number is used on its own, and if
                                            // neither is present balltel stays empty.
                                            if ((tel1 != string.Empty && tel2 != string.Empty))
                                                balltel = Convert.ToString(entry.Telephones.BusinessTelephoneNumber) + A.A_40() + entry.Telephones.Business2TelephoneNumber;
                                            else if (tel1 == string.Empty && tel2 != string.Empty)
                                                balltel = Convert.ToString(entry.Telephones.Business2TelephoneNumber);
                                            else if (tel1 != string.Empty && tel2 == string.Empty)
                                                balltel = Convert.ToString(entry.Telephones.BusinessTelephoneNumber);

                                            string hometel1 = string.Empty;
                                            string hometel2 = string.Empty;

                                            try
                                            {
                                                hometel1 = entry.Telephones.HomeTelephoneNumber;

                                            }
                                            catch { }
                                            try
                                            {
                                                hometel2 = entry.Telephones.Home2TelephoneNumber;

                                            }
                                            catch { }

                                            if (hometel1 == null) hometel1 = string.Empty;
                                            if (hometel2 == null) hometel2 = string.Empty;

                                            string hometelall = string.Empty;
                                            // The two home numbers are combined the same way,
                                            // joined by the value from A.A_42() when both are
                                            // present.
                                            if ((hometel1 != string.Empty && hometel2 != string.Empty))
                                                hometelall = Convert.ToString(entry.Telephones.HomeTelephoneNumber) + A.A_42() +
                                                    Convert.ToString(entry.Telephones.Home2TelephoneNumber);

                                            else if (hometel1 != string.Empty && hometel2 == string.Empty)
                                                hometelall = Convert.ToString(entry.Telephones.HomeTelephoneNumber);

                                            else if (hometel1 == string.Empty && hometel2 != string.Empty)
                                                hometelall = Convert.ToString(entry.Telephones.Home2TelephoneNumber);

                                            string fax = string.Empty;
                                            string mob = string.Empty;
                                            string haddr = string.Empty;

                                            try
                                            {
                                                fax = entry.ElectronicAddresses.BusinessFax.FaxNumber;
                                            }
                                            catch { }
                                            try
                                            {
                                                mob = entry.Telephones.MobileTelephoneNumber;
                                            }
                                            catch { }
                                            try
                                            {
                                                haddr = entry.PhysicalAddresses.HomeAddress.Address;
                                            }
                                            catch { }

                                            // A null or whitespace-only value becomes empty. A
                                            // non-blank value keeps its surrounding spaces, except
                                            // FullName and Company, which are trimmed when they
                                            // are assigned below.
                                            if (fullname == null || fullname.Trim() == string.Empty) fullname = "";
                                            if (cmpname == null || cmpname.Trim() == string.Empty) cmpname = "";
                                            if (emailAdd == null || emailAdd.Trim() == string.Empty) emailAdd = "";

                                            if (jt == null || jt.Trim() == string.Empty) jt = "";

                                            if (ws == null || ws.Trim() == string.Empty) ws = "";
                                            if (baddr == null || baddr.Trim() == string.Empty) baddr = "";

                                            if (baddr == null || baddr.Trim() == string.Empty) baddr = "";
                                            if (balltel == null || balltel.Trim() == string.Empty) balltel = "";
                                            if (ws == null || ws.Trim() == string.Empty) ws = "";
                                            if (hometelall == null || hometelall.Trim() == string.Empty) hometelall = "";
                                            if (fax == null || fax.Trim() == string.Empty) fax = "";
                                            if (mob == null || mob.Trim() == string.Empty) mob = "";
                                            if (haddr == null || haddr.Trim() == string.Empty) haddr = "";

                                            // The Length test only gates the comparison. A
                                            // business or home address exactly equal to the value
                                            // from A.A_43() or A.A_44() is blanked, and any other
                                            // address is kept unchanged.
                                            if (baddr.Length == 6)
                                                if (baddr == A.A_43()) baddr = string.Empty;
                                            if (haddr.Length == 6) if (haddr == A.A_44()) haddr = string.Empty;

                                            // SNo carries the serial that was taken before
                                            // parsing. It matches the value passed to
                                            // AddContactItem and stored in sortedsrl.
                                            newContact.SNo = i.ToString();
                                            newContact.FullName = fullname.Trim();
                                            newContact.Company = cmpname.Trim();
                                            newContact.Email = emailAdd;
                                            newContact.JobTitle = jt;
                                            newContact.WebPageAddress = ws;
                                            newContact.BusinessAddress = baddr;
                                            newContact.BusinessPhoneNo = balltel;
                                            newContact.HomePhoneNo = hometelall;
                                            newContact.BusinessFaxNo = fax;
                                            newContact.BusinessFaxNo = fax;
                                            newContact.MobilePhoneNo = mob;
                                            newContact.HomeAddress = haddr;
                                            AddContactItem(newContact, i);

                                            // As with calendars, each contact row stores the whole
                                            // temp file path, and only its serial tells the rows
                                            // apart.
                                            arrSortedItems.Add(currFile);
                                            sortedsrl.Add(i);
                                            lblTotalItems.Text = A.A_45() + lvItems.Items.Count;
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
                    }
                    else
                    {
                        // The scan covers selectedFolder first, then selectedFolder joined by the
                        // value from A.A_46() to 1, then to 2, and so on. It stops at the first
                        // path that does not exist. For example, with folders for 0, 1 and 3,
                        // folder 3 is never reached, and if selectedFolder itself is missing no
                        // rows are added.
                        String path = selectedFolder;
                        int folderNumber = 0;

                        while (true)
                        {
                            if (folderNumber > 0) path = selectedFolder + A.A_46() + folderNumber.ToString();

                            if (Directory.Exists(path) == false)
                            {
                                break;
                            }

                            string[] EmlfilesInFolder;
                            // Only files directly inside each folder that match the pattern from
                            // A.A_47() are read. Rows appear in the order Directory.GetFiles
                            // returns, which is not guaranteed to be sorted.
                            EmlfilesInFolder = Directory.GetFiles(path, A.A_47(), System.IO.SearchOption.TopDirectoryOnly);

                            #region EML Files

                            for (int j = 0; j < EmlfilesInFolder.Length; j++)
                            {
                                try
                                {
                                    // The break leaves only this folder's file loop. The while
                                    // loop still moves to the next numbered folder, where the
                                    // first file hits the same break. Remaining folders are still
                                    // listed, but they add no rows.
                                    if (stopRequested == true) { break; }

                                    currFile = EmlfilesInFolder[j];
                                    // A file that fails to load or convert is skipped by the catch
                                    // before i is incremented, so it uses no serial.
                                    eml = MailMessage.Load(currFile);

                                    string att = A.A_48();

                                    Msg = MapiMessage.FromMailMessage(eml, MapiConversionOptions.UnicodeFormat);

                                    // The value from A.A_48() is the default marker. It is
                                    // replaced by the value from A.A_49() when the converted
                                    // message has at least one attachment.
                                    if (Msg.Attachments.Count >= 1) att = A.A_49();

                                    i = i + 1;
                                    var tm = Msg.DeliveryTime.ToLongDateString();
                                    var dt = string.Empty;

                                    try
                                    {
                                        var date1 = Msg.DeliveryTime;

                                        // The date and time are joined with a space. If anything
                                        // in this try throws, the column stays empty. The date
                                        // part is computed before the try, so a failure there
                                        // skips the whole file.
                                        dt = tm + " " + date1.ToLongTimeString();
                                    }
                                    catch
                                    {
                                    }

                                    string frm = string.Empty;
                                    try
                                    {
                                        frm = Msg.SenderEmailAddress;
                                    }
                                    catch
                                    {
                                    }

                                    string toadd = string.Empty;
                                    try
                                    {
                                        toadd = Msg.DisplayTo;
                                    }
                                    catch
                                    {
                                    }

                                    try
                                    {
                                        subject = Msg.Subject;

                                        // A null Subject throws on Length, and the catch turns
                                        // that into an empty subject.
                                        if (subject.Length == 0) subject = "";
                                    }
                                    catch
                                    {
                                        subject = "";
                                    }

                                    InBoxClass inboxItem = new InBoxClass { Att = att, Serial = i.ToString(), DateTime = dt, From = frm, To = toadd, Subject = subject };
                                    AddInboxItem(inboxItem, i);
                                    // Here each row stores the path of its own mail file, unlike
                                    // the calendar and contact rows, which share one temp file.
                                    arrSortedItems.Add(currFile);
                                    sortedsrl.Add(i);
                                    lblTotalItems.Text = A.A_50() + lvItems.Items.Count;
                                }
                                catch
                                {
                                }

                            }

                            #endregion

                            // This advances to the next numbered folder name, which is built at
                            // the top of the loop.
                            folderNumber = folderNumber + 1;
                        }
                    }
                }
                else
                {

                    // Without openedFromFolder, this calendar branch repeats the folder version
                    // step for step, including clearing stopRequested. It is taken on a suffix
                    // match with the value from A.A_51() or when folderType is 2.
                    if (selectedFolder.ToLower().EndsWith(A.A_51()) == true || folderType == 2)
                    {
                        sPath = Path.GetTempPath();

                        sPath = sPath + A.A_52() + A.A_53();

                        if (File.Exists(sPath)) File.Delete(sPath);

                        CreateCalendarIcsFile(-1);

                        stopRequested = false;

                        try
                        {
                            currFile = sPath;

                            if (currFile.ToLower().EndsWith(A.A_54()) == true)
                            {
                                byte[] fileData2 = System.IO.File.ReadAllBytes(currFile);
                                string buff2 = System.Text.Encoding.UTF8.GetString(fileData2);

                                bool exit1 = true;

                                while (exit1 == true)
                                {
                                    try
                                    {
                                        if (stopRequested == true) { break; }

                                        int vCardBlockFrom = buff2.IndexOf(A.A_55(), 0);

                                        if (vCardBlockFrom == -1) { break; }

                                        int vCardBlockTo = buff2.IndexOf(A.A_56(), vCardBlockFrom);

                                        if (vCardBlockTo == -1) { break; }
                                        String t1 = buff2.Substring(vCardBlockFrom, vCardBlockTo - vCardBlockFrom);

                                        // This consumes the buffer the same way as the other block
                                        // loops. The end marker is left at the front and skipped
                                        // by the next start-marker search.
                                        buff2 = buff2.Remove(0, vCardBlockTo);

                                        string path11 = Path.GetTempPath();
                                        path11 = path11 + A.A_57() + A.A_58();

                                        if (System.IO.File.Exists(path11)) System.IO.File.Delete(path11);

                                        System.IO.File.WriteAllBytes(path11, System.Text.Encoding.UTF8.GetBytes(t1));

                                        if (System.IO.File.Exists(path11))
                                        {
                                            Appointment app1 = Appointment.Load(path11);

                                            if (app1 is object)
                                            {
                                                // i increases only after the appointment has loaded,
                                                // so blocks that fail leave no gap in the serials.
                                                i = i + 1;
                                                CalendarClass calendarItem = new CalendarClass { SenderName = app1.Description, Serial = i.ToString(), Subject = app1.Summary, StartingDate = app1.StartDate.ToString(), EndingDate = app1.EndDate.ToString() };
                                                AddCalendarItem(calendarItem, i);
                                                arrSortedItems.Add(currFile);
                                                sortedsrl.Add(i);
                                                lblTotalItems.Text = A.A_59() + lvItems.Items.Count;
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
                    else if (selectedFolder.ToLower().EndsWith(A.A_60()) == true || selectedFolder.ToLower().EndsWith(A.A_61()) == true || selectedFolder.ToLower().EndsWith(A.A_62()) == true || folderType == 3)
                    {
                        // This is the contact branch of the non-folder tree. It follows the same
                        // procedure as the folder version, with the same per-block guard and the
                        // same serial taken before parsing.
                        sPath = Path.GetTempPath();

                        sPath = sPath + A.A_63() + A.A_64();

                        if (File.Exists(sPath)) File.Delete(sPath);

                        CreateVcfFile();

                        currFile = sPath;
                        try
                        {
                            if (currFile.ToLower().EndsWith(A.A_65()) == true)
                            {
                                byte[] fileData2 = File.ReadAllBytes(currFile);
                                string buff2 = System.Text.Encoding.UTF8.GetString(fileData2);

                                bool exit1 = true;

                                while (exit1 == true)
                                {
                                    if (stopRequested == true) { break; }

                                    int vCardBlockFrom = buff2.IndexOf(A.A_66(), 0);

                                    if (vCardBlockFrom == -1) { break; }

                                    int vCardBlockTo = buff2.IndexOf(A.A_67(), vCardBlockFrom);

                                    if (vCardBlockTo == -1) { break; }
                                    String t1 = buff2.Substring(vCardBlockFrom, vCardBlockTo - vCardBlockFrom);

                                    buff2 = buff2.Remove(0, vCardBlockTo);

                                    string path11 = Path.GetTempPath();
                                    path11 = path11 + A.A_68() + A.A_69();

                                    if (System.IO.File.Exists(path11)) System.IO.File.Delete(path11);

                                    System.IO.File.WriteAllBytes(path11, System.Text.Encoding.UTF8.GetBytes(t1));

                                    if (System.IO.File.Exists(path11))
                                    {
                                        try
                                        {
                                            ContactsClass newContact = new ContactsClass();
                                            // This is the same ordering as the folder version: a
                                            // block that fails to parse still uses the serial
                                            // taken here.
                                            i = i + 1;
                                            Aspose.Email.Mapi.MapiContact entry = MapiContact.FromVCard(path11, System.Text.Encoding.UTF8);

                                            String fullname = entry.NameInfo.DisplayName;
                                            String cmpname = entry.ProfessionalInfo.CompanyName;

                                            string emailAdd = string.Empty;
                                            string test1 = string.Empty;
                                            string test2 = string.Empty;
                                            string test3 = string.Empty;

                                            #region Email

                                            try
                                            {
                                                test1 = Convert.ToString(entry.ElectronicAddresses.Email1.EmailAddress);
                                            }
                                            catch { }
                                            try
                                            {
                                                test2 = Convert.ToString(entry.ElectronicAddresses.Email2.EmailAddress);
                                            }
                                            catch { }
                                            try
                                            {
                                                test3 = Convert.ToString(entry.ElectronicAddresses.Email3.EmailAddress);
                                            }
                                            catch { }

                                            if (test1 == null) test1 = string.Empty;
                                            if (test2 == null) test2 = string.Empty;
                                            if (test3 == null) test3 = string.Empty;

                                            if (test1 != string.Empty && test2 != string.Empty && test3 != string.Empty)
                                            {
                                                string[] arr1 = new string[] { Convert.ToString(entry.ElectronicAddresses.Email1.EmailAddress), A.A_70(),
                                                    Convert.ToString(entry.ElectronicAddresses.Email2.EmailAddress), A.A_71(),
                                                    Convert.ToString(entry.ElectronicAddresses.Email3.EmailAddress)};

                                                emailAdd = String.Concat(arr1);
                                            }
                                            else if (test1 != string.Empty && test2 != string.Empty && test3 == string.Empty)
                                                emailAdd = Convert.ToString(entry.ElectronicAddresses.Email1.EmailAddress) + A.A_72() +
                                                    Convert.ToString(entry.ElectronicAddresses.Email2.EmailAddress);
                                            else if (test1 != string.Empty && test2 == string.Empty && test3 != string.Empty)
                                                emailAdd = Convert.ToString(entry.ElectronicAddresses.Email1.EmailAddress) + A.A_73() +
                                                    Convert.ToString(entry.ElectronicAddresses.Email3.EmailAddress);
                                            else if (test1 == string.Empty && test2 != string.Empty && test3 != string.Empty)
                                                emailAdd = Convert.ToString(entry.ElectronicAddresses.Email2.EmailAddress) + A.A_74() +
                                                    Convert.ToString(entry.ElectronicAddresses.Email3.EmailAddress);
                                            else if (test1 != string.Empty && test2 == string.Empty && test3 == string.Empty)
                                                emailAdd = Convert.ToString(entry.ElectronicAddresses.Email1.EmailAddress);
                                            else if (test1 == string.Empty && test2 != string.Empty && test3 == string.Empty)
                                                emailAdd = Convert.ToString(entry.ElectronicAddresses.Email2.EmailAddress);
                                            else if (test1 == string.Empty && test2 == string.Empty && test3 != string.Empty)
                                                emailAdd = Convert.ToString(entry.ElectronicAddresses.Email3.EmailAddress);
                                            else if (test1 == string.Empty && test2 == string.Empty && test3 == string.Empty)
                                                emailAdd = string.Empty;

                                            #endregion

                                            string jt = string.Empty;
                                            string ws = string.Empty;
                                            string baddr = string.Empty;
                                            string tel1 = string.Empty;
                                            string tel2 = string.Empty;

                                            try
                                            {
                                                jt = entry.ProfessionalInfo.Title;
                                            }
                                            catch { }
                                            try
                                            {
                                                ws = entry.PersonalInfo.BusinessHomePage;
                                            }
                                            catch { }
                                            try
                                            {
                                                baddr = entry.PhysicalAddresses.WorkAddress.Address;
                                            }
                                            catch { }
                                            try
                                            {
                                                tel1 = Convert.ToString(entry.Telephones.BusinessTelephoneNumber);
                                            }
                                            catch { }
                                            try
                                            {
                                                tel2 = Convert.ToString(entry.Telephones.Business2TelephoneNumber);
                                            }
                                            catch { }

                                            string balltel = string.Empty;
                                            if (tel1 == null) tel1 = string.Empty;
                                            if (tel2 == null) tel2 = string.Empty;

                                            if ((tel1 != string.Empty && tel2 != string.Empty))
                                                balltel = Convert.ToString(entry.Telephones.BusinessTelephoneNumber) + A.A_75() + entry.Telephones.Business2TelephoneNumber;
                                            else if (tel1 == string.Empty && tel2 != string.Empty)
                                                balltel = Convert.ToString(entry.Telephones.Business2TelephoneNumber);
                                            else if (tel1 != string.Empty && tel2 == string.Empty)
                                                balltel = Convert.ToString(entry.Telephones.BusinessTelephoneNumber);

                                            string hometel1 = string.Empty;
                                            string hometel2 = string.Empty;

                                            try
                                            {
                                                hometel1 = entry.Telephones.HomeTelephoneNumber;

                                            }
                                            catch { }
                                            try
                                            {
                                                hometel2 = entry.Telephones.Home2TelephoneNumber;

                                            }
                                            catch { }

                                            if (hometel1 == null) hometel1 = string.Empty;
                                            if (hometel2 == null) hometel2 = string.Empty;

                                            string hometelall = string.Empty;
                                            if ((hometel1 != string.Empty && hometel2 != string.Empty))
                                                hometelall = Convert.ToString(entry.Telephones.HomeTelephoneNumber) + A.A_76() +
                                                    Convert.ToString(entry.Telephones.Home2TelephoneNumber);
                                            else if ((hometel1 != string.Empty && hometel2 == string.Empty))
                                                hometelall = Convert.ToString(entry.Telephones.HomeTelephoneNumber);
                                            else if ((hometel1 == string.Empty && hometel2 != string.Empty))
                                                hometelall = Convert.ToString(entry.Telephones.Home2TelephoneNumber);

                                            string fax = string.Empty;
                                            string mob = string.Empty;
                                            string haddr = string.Empty;

                                            try
                                            {
                                                fax = entry.ElectronicAddresses.BusinessFax.FaxNumber;
                                            }
                                            catch { }
                                            try
                                            {
                                                mob = entry.Telephones.MobileTelephoneNumber;
                                            }
                                            catch { }
                                            try
                                            {
                                                haddr = entry.PhysicalAddresses.HomeAddress.Address;
                                            }
                                            catch { }

                                            if (fullname == null || fullname.Trim() == string.Empty) fullname = "";
                                            if (cmpname == null || cmpname.Trim() == string.Empty) cmpname = "";
                                            if (emailAdd == null || emailAdd.Trim() == string.Empty) emailAdd = "";

                                            if (jt == null || jt.Trim() == string.Empty) jt = "";

                                            if (ws == null || ws.Trim() == string.Empty) ws = "";
                                            if (baddr == null || baddr.Trim() == string.Empty) baddr = "";

                                            if (baddr == null || baddr.Trim() == string.Empty) baddr = "";
                                            if (balltel == null || balltel.Trim() == string.Empty) balltel = "";
                                            if (ws == null || ws.Trim() == string.Empty) ws = "";
                                            if (hometelall == null || hometelall.Trim() == string.Empty) hometelall = "";
                                            if (fax == null || fax.Trim() == string.Empty) fax = "";
                                            if (mob == null || mob.Trim() == string.Empty) mob = "";
                                            if (haddr == null || haddr.Trim() == string.Empty) haddr = "";

                                            // An address equal to the value from A.A_78() or
                                            // A.A_79() is blanked, exactly as in the folder
                                            // version.
                                            if (baddr.Length == 6)
                                                if (baddr == A.A_78()) baddr = string.Empty;
                                            if (haddr.Length == 6) if (haddr == A.A_79()) haddr = string.Empty;

                                            newContact.SNo = i.ToString();
                                            newContact.FullName = fullname.Trim();
                                            newContact.Company = cmpname.Trim();
                                            newContact.Email = emailAdd;
                                            newContact.JobTitle = jt;
                                            newContact.WebPageAddress = ws;
                                            newContact.BusinessAddress = baddr;
                                            newContact.BusinessPhoneNo = balltel;
                                            newContact.HomePhoneNo = hometelall;
                                            newContact.BusinessFaxNo = fax;
                                            newContact.BusinessFaxNo = fax;
                                            newContact.MobilePhoneNo = mob;
                                            newContact.HomeAddress = haddr;
                                            AddContactItem(newContact, i);

                                            arrSortedItems.Add(currFile);
                                            sortedsrl.Add(i);
                                            lblTotalItems.Text = A.A_80() + lvItems.Items.Count;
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
                    }
                    else
                    {
                        #region PST File

                        try
                        {
                            // The extraction folder defaults to a fixed name under the temp
                            // directory. When txFolPath is non-empty, it is used instead.
                            var StoreFolder = Path.GetTempPath();
                            StoreFolder += A.A_81();

                            if (txFolPath.Length > 0) StoreFolder = txFolPath;

                            try
                            {
                                // An existing folder at StoreFolder is deleted with all its
                                // contents and then recreated. Whatever folder txFolPath names is
                                // therefore emptied on every load. A failure here is ignored, and
                                // later writes into the folder then fail entry by entry.
                                if (!System.IO.Directory.Exists(StoreFolder))
                                    System.IO.Directory.CreateDirectory(StoreFolder);
                                else
                                {
                                    System.IO.Directory.Delete(StoreFolder, true);

                                    Directory.CreateDirectory(StoreFolder);
                                }
                            }
                            catch
                            {
                            }


                            // If sourceFilePath cannot be opened, the exception reaches the catch
                            // around this branch and no rows are added. Once the stream is open,
                            // the finally below disposes it on every exit path.
                            Stream stream = File.OpenRead(sourceFilePath);

                            try
                            {
                                // SharpCompress readers are forward-only: entries arrive once, in
                                // archive order, and only the current entry's data can be
                                // extracted. That is why state such as nameFileFound, buff1,
                                // calendarItemFound, dirPath1s, trfilename, filename, sub1, from1 and to1
                                // lives outside the loop. An entry is interpreted through what
                                // earlier entries left behind: a name entry renames the entry
                                // after it, and a calendar entry claims the entries that follow
                                // it.
                                var reader = SharpCompress.Readers.ReaderFactory.Open(stream);
                                // tmpj counts every entry, including name entries and directories.
                                // It drives the progress bar and gives each extracted entry its
                                // own file name.
                                var nameFileFound = false;
                                var buff1 = string.Empty;
                                var tmpj = 0;

                                string sub1 = string.Empty;
                                string from1 = string.Empty;
                                string to1 = string.Empty;
                                bool calendarItemFound = false;
                                // Set once the current calendar item has its message.
                                bool calendarMsgSaved = false;

                                string p12 = string.Empty;

                                string dirPath1s = string.Empty;

                                string trfilename = string.Empty;
                                string filename = string.Empty;

                                // entryKind holds the last GetInfoAboutIcalendars result. It is
                                // checked only right after that call.
                                int entryKind = -1;

                                try
                                {
                                    // The entry catch swallows a failure in one entry and moves
                                    // on. The catch around the loop ends the reading when the
                                    // reader itself throws, and rows already added stay.
                                    while (reader.MoveToNextEntry())
                                    {
                                        try
                                        {
                                            tmpj = tmpj + 1;
                                            UpdateProgressBar(tmpj);
                                            // Progress is updated before the stop check, so the
                                            // entry that triggers the break is still counted.
                                            if (stopRequested == true) { break; }

                                            try
                                            {
                                                // This matches a name entry by the suffix from
                                                // A.A_82(). Its text, decoded as UTF-8 with every
                                                // occurrence of the value from A.A_85() removed,
                                                // becomes the key of the next entry. The continue
                                                // skips the rest, so a name entry never adds a row.
                                                // If writing it throws, the catch lets it fall
                                                // through to the general handling below.
                                                if (reader.Entry.Key.ToLower().EndsWith(A.A_82()))
                                                {
                                                    p12 = StoreFolder + A.A_83() + A.A_84();
                                                    if (System.IO.File.Exists(p12)) System.IO.File.Delete(p12);

                                                    reader.WriteEntryToFile(p12);

                                                    // nameFileFound is set only when the extracted file
                                                    // exists. If extraction produced nothing, the next
                                                    // entry keeps its own key.
                                                    if (System.IO.File.Exists(p12))
                                                    {
                                                        nameFileFound = true;

                                                        byte[] fileData2 = System.IO.File.ReadAllBytes(p12);
                                                        buff1 = System.Text.Encoding.UTF8.GetString(fileData2);

                                                        buff1 = buff1.Replace(A.A_85(), "");
                                                    }

                                                    continue;
                                                }
                                            }
                                            catch { }

                                            try
                                            {
                                                // currentEncrypted records whether this entry
                                                // follows a name entry. The flag is consumed right
                                                // away, so one name entry renames exactly one
                                                // following entry.
                                                var currentEncrypted = nameFileFound;
                                                string subfolderName = reader.Entry.Key;
                                                if (nameFileFound)
                                                {
                                                    nameFileFound = false;
                                                    subfolderName = buff1;
                                                }
                                                string fullFileName1 = string.Empty;

                                                string trin = subfolderName;

                                                // subfolderName is cut to the part before the last
                                                // slash, which is the entry's folder path. For
                                                // example, Inbox/Sub/msg becomes Inbox/Sub. A key
                                                // with no slash stays whole. trin keeps the full key
                                                // for the suffix tests below.
                                                var posss = subfolderName.LastIndexOf('/');
                                                if (posss != -1) subfolderName = subfolderName.Substring(0, posss);

                                                try
                                                {
                                                    // This is the only place the entry's data is read
                                                    // from the archive. Every later step copies from
                                                    // this file. The name includes tmpj, so each entry
                                                    // gets a distinct file. For a directory entry, the
                                                    // write failure is swallowed and no file exists.
                                                    fullFileName1 = StoreFolder + A.A_86() + tmpj.ToString() + A.A_87();
                                                    if (System.IO.File.Exists(fullFileName1)) System.IO.File.Delete(fullFileName1);
                                                    reader.WriteEntryToFile(fullFileName1);
                                                }
                                                catch { }

                                                // Calendar-suffixed entries are not listed here.
                                                // They set up the state that decides where the next
                                                // matching entry belongs.
                                                if (trin.ToLower().EndsWith(A.A_88()))
                                                {
                                                    try
                                                    {
                                                        string fol1 = string.Empty;
                                                        posss = trin.LastIndexOf('/');
                                                        if (posss != -1)
                                                        {
                                                            // trfilename is the last key segment with the value
                                                            // from A.A_89() removed. A later entry whose last
                                                            // segment equals it is moved into the calendar's
                                                            // folder.
                                                            fol1 = trin.Substring(posss + 1, trin.Length - posss - 1);
                                                            trfilename = fol1;
                                                            trfilename = trfilename.Replace(A.A_89(), "");

                                                            // For an entry renamed by a name entry, filename
                                                            // keeps the last segment of the entry's real archive
                                                            // key, so a later entry can be matched against it by
                                                            // prefix. Otherwise filename is cleared.
                                                            if (currentEncrypted == true)
                                                            {
                                                                filename = reader.Entry.Key;

                                                                int pos11 = filename.LastIndexOf('/');
                                                                if (pos11 != -1) filename = filename.Substring(pos11 + 1, filename.Length - pos11 - 1);
                                                            }
                                                            else
                                                                filename = string.Empty;
                                                        }

                                                        // The calendar copy is named by the current serial
                                                        // i. Because i is not incremented here, the next
                                                        // calendar entry at the same serial overwrites it.
                                                        string caltmp1 = StoreFolder + A.A_90() + i.ToString() + A.A_91();

                                                        try
                                                        {
                                                            if (System.IO.File.Exists(caltmp1)) System.IO.File.Delete(caltmp1);
                                                            System.IO.File.Copy(fullFileName1, caltmp1, true);

                                                            // GetInfoAboutIcalendars fills dirPath1s through
                                                            // ref. When it returns 8, that value is reduced to a
                                                            // folder path. For example, /Calendar/Sub/item loses
                                                            // its leading slash and its last segment, leaving
                                                            // Calendar/Sub. An empty dirPath1s throws on the
                                                            // index, and the catch leaves it unchanged.
                                                            entryKind = GetInfoAboutIcalendars(caltmp1, ref dirPath1s);

                                                            if (entryKind == 8)
                                                            {
                                                                if (dirPath1s[0] == '/') dirPath1s = dirPath1s.Remove(0, 1);

                                                                int pos2 = dirPath1s.LastIndexOf('/');
                                                                if (pos2 != -1) dirPath1s = dirPath1s.Substring(0, pos2);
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
                                                else
                                                {
                                                    // For a non-calendar entry, tryout2 is the last
                                                    // segment of its key. It stays empty when the key
                                                    // has no slash.
                                                    var tryout2 = string.Empty;


                                                    try
                                                    {
                                                        posss = trin.LastIndexOf('/');
                                                        if (posss != -1)
                                                            tryout2 = trin.Substring(posss + 1, trin.Length - posss - 1);
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    // Either test moves the entry into the folder
                                                    // recorded from the last calendar entry by rewriting
                                                    // trin and subfolderName. It then clears dirPath1s,
                                                    // so at most one following entry is claimed per
                                                    // calendar entry. With dirPath1s Cal/Sub and
                                                    // trfilename abc, an entry x/y/abc becomes
                                                    // Cal/Sub/abc in folder Cal/Sub.
                                                    if (tryout2 == trfilename && dirPath1s.Length > 0)
                                                    {
                                                        trfilename = string.Empty;

                                                        trin = dirPath1s + "/" + tryout2;

                                                        subfolderName = dirPath1s;
                                                        dirPath1s = string.Empty;
                                                    }
                                                    else if (filename.Length > 0 && filename.IndexOf(tryout2, 0, StringComparison.OrdinalIgnoreCase) == 0 && dirPath1s.Length > 0)
                                                    {
                                                        // IndexOf returning 0 means filename starts with
                                                        // tryout2, ignoring case. An empty tryout2 is found
                                                        // at index 0, so it passes this test whenever
                                                        // filename and dirPath1s are set. This branch clears
                                                        // trfilename and dirPath1s but keeps filename.
                                                        trfilename = string.Empty;

                                                        trin = dirPath1s + "/" + tryout2;

                                                        subfolderName = dirPath1s;
                                                        dirPath1s = string.Empty;
                                                    }
                                                }

                                                // file13 is the selected folder followed by the
                                                // value from A.A_92(). Entries whose folder starts
                                                // with it belong to a subfolder of the selection.
                                                var file13 = selectedFolder + A.A_92();

                                                // && binds tighter than ||, so the directory check
                                                // applies only to the exact-folder half, which also
                                                // ignores case. An entry inside a descendant folder
                                                // passes the second half even when it is a
                                                // directory. That second half uses IndexOf, which is
                                                // culture-sensitive and case-sensitive.
                                                if (!reader.Entry.IsDirectory && string.Compare(subfolderName, selectedFolder, true) == 0 || (subfolderName.IndexOf(file13, 0) == 0))
                                                {
                                                    bool calendarbool = false;
                                                    // calendarbool is used only to keep the plain-mail
                                                    // branch below from listing entries when the
                                                    // selection is a calendar folder. It does so by
                                                    // suffix, using the value from A.A_93(), or by
                                                    // folderType 18.
                                                    if (selectedFolder.ToLower().EndsWith(A.A_93()) || folderType == 18) calendarbool = true;

                                                    // Entries with the suffix from A.A_94() are copied
                                                    // under the current serial i and passed to
                                                    // ParseTaskFile. The result code decides whether
                                                    // they start a calendar item (8), add a task row
                                                    // (15), or add nothing.
                                                    if (trin.ToLower().EndsWith(A.A_94()))
                                                    {
                                                        string vcffile11 = StoreFolder + A.A_95() + i.ToString() + A.A_96();

                                                        if (System.IO.File.Exists(vcffile11)) System.IO.File.Delete(vcffile11);

                                                        vcffile11 = StoreFolder + A.A_97() + i.ToString() + A.A_98();

                                                        try
                                                        {
                                                            if (System.IO.File.Exists(vcffile11)) System.IO.File.Delete(vcffile11);
                                                            System.IO.File.Copy(fullFileName1, vcffile11, true);
                                                        }
                                                        catch
                                                        {
                                                        }

                                                        // ParseTaskFile returns a type code and fills
                                                        // sub1, to1 and from1 through ref. These values
                                                        // persist and are used by the attachment branch at
                                                        // 1102 for later entries.
                                                        int typCont = ParseTaskFile(vcffile11, ref sub1, ref to1, ref from1, i);

                                                        if (typCont == 8)
                                                        {
                                                            // to1 loses a leading slash only when it is
                                                            // non-empty, so an empty value is not indexed.
                                                            if (to1.Length > 0 && to1[0] == '/') to1 = to1.Remove(0, 1);

                                                            // calendarItemFound is set here and never cleared in this
                                                            // method. From this point on, every later entry that
                                                            // is not calendar-suffixed goes to the attachment
                                                            // branch, and the branch at 1176 cannot be reached
                                                            // for the rest of the archive.
                                                            calendarItemFound = true;
                                                            // Clearing calendarMsgSaved makes the first
                                                            // attachment after this calendar item build a new
                                                            // message instead of appending to the previous
                                                            // item's message.
                                                            calendarMsgSaved = false;
                                                        }
                                                        else if (typCont == 15)
                                                        {
                                                            // tasksLoaded is set even when arrTempMsgs is empty
                                                            // and no row is added.
                                                            tasksLoaded = true;

                                                            if (arrTempMsgs.Count > 0)
                                                            {
                                                                // The task is read at index i before the increment,
                                                                // so with i = 0 the first element fills row serial
                                                                // 1. An index past the list's end throws, and the
                                                                // entry's catch skips it without a row.
                                                                MapiTask Msg1 = arrTempMsgs[i];
                                                                i = i + 1;

                                                                CalendarClass calendarClass1 = new CalendarClass { SenderName = Msg1.Subject, Serial = i.ToString(), Subject = Msg1.Subject, StartingDate = Msg1.StartDate.ToString(), EndingDate = Msg1.DueDate.ToString() };

                                                                AddCalendarItem(calendarClass1, i);

                                                                // A task row stores the per-serial copy of its
                                                                // entry, not the shared extraction file.
                                                                arrSortedItems.Add(vcffile11);

                                                                sortedsrl.Add(i);
                                                                lblTotalItems.Text = A.A_99() + lvItems.Items.Count;
                                                            }
                                                        }
                                                    }
                                                    else if (trin.Length > 0 && calendarItemFound != false)
                                                    {
                                                        // A key without a slash is skipped here, so an
                                                        // attachment needs at least one folder segment to be
                                                        // copied.
                                                        var lastSlash = trin.LastIndexOf('/');
                                                        if (lastSlash != -1)
                                                        {
                                                            var attName = trin.Substring(lastSlash + 1, trin.Length - lastSlash - 1);
                                                            var attPath = StoreFolder + A.A_100() + attName;

                                                            // attName has no forward slash, but it can still
                                                            // hold backslash separators or .. segments. If the
                                                            // resolved copy path is not under StoreFolder, the
                                                            // entry is skipped without being written. For
                                                            // example, an attName of ..\x resolves outside the
                                                            // folder and is skipped.
                                                            if (!IsPathInsideFolder(StoreFolder, attPath)) continue;

                                                            try
                                                            {
                                                                if (System.IO.File.Exists(attPath)) System.IO.File.Delete(attPath);
                                                                System.IO.File.Copy(fullFileName1, attPath, true);
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            if (System.IO.File.Exists(attPath))
                                                            {
                                                                // to1 is cleared once the attachment file exists, so
                                                                // the recipient that ParseTaskFile returned is not
                                                                // carried to later attachments.
                                                                to1 = string.Empty;

                                                                var currFile34 = StoreFolder + A.A_101() + i.ToString() + A.A_102();

                                                                // If the current calendar item's message exists
                                                                // under the current serial, the attachment is appended
                                                                // to it and saved in place, and no new row is added.
                                                                // Otherwise a new message is built under the serial
                                                                // its row gets, and listed once.
                                                                if (calendarMsgSaved && System.IO.File.Exists(currFile34))
                                                                {
                                                                    // Appending reloads the saved message, adds the new
                                                                    // file and saves it over the same path. Earlier
                                                                    // attachments are kept, and the row added for this
                                                                    // message is left unchanged.
                                                                    eml = MailMessage.Load(currFile34);

                                                                    Attachment attachment = new Attachment(attPath);
                                                                    eml.Attachments.Add(attachment);
                                                                    eml.Save(currFile34);

                                                                }
                                                                else
                                                                {
                                                                    // The file is named with i + 1 so that it matches
                                                                    // the serial the row gets after the increment below.
                                                                    // For example, with i = 4 the message is saved with
                                                                    // 5 in its name, the row gets serial 5, and the next
                                                                    // attachment finds that same file because i is then
                                                                    // 5.
                                                                    currFile34 = StoreFolder + A.A_101() + (i + 1).ToString() + A.A_102();
                                                                    MailMessage msg1 = new MailMessage();
                                                                    msg1.From = from1;
                                                                    // Both From and To come from from1, the sender left
                                                                    // by the last ParseTaskFile call. Subject comes
                                                                    // from sub1.
                                                                    msg1.To = from1;
                                                                    msg1.Subject = sub1;

                                                                    Attachment msgAtt = new Attachment(attPath);
                                                                    msg1.AddAttachment(msgAtt);
                                                                    // The message is saved before it is listed. If the
                                                                    // save fails, the entry's catch skips it, and
                                                                    // calendarMsgSaved stays false so the next
                                                                    // attachment tries again under the same name.
                                                                    msg1.Save(currFile34);

                                                                    if (System.IO.File.Exists(currFile34))
                                                                    {
                                                                        eml = MailMessage.Load(currFile34);

                                                                        string att = A.A_103();

                                                                        Msg = MapiMessage.FromMailMessage(eml, MapiConversionOptions.UnicodeFormat);

                                                                        if (Msg.Attachments.Count >= 1) att = A.A_104();

                                                                        // i and calendarMsgSaved change only after the saved
                                                                        // message has reloaded and converted. The append
                                                                        // path is therefore used only for a message that is
                                                                        // about to be listed.
                                                                        i = i + 1;
                                                                        calendarMsgSaved = true;
                                                                        var tm = Msg.DeliveryTime.ToLongDateString();
                                                                        var dt = string.Empty;

                                                                        try
                                                                        {
                                                                            var date1 = Msg.DeliveryTime;

                                                                            dt = tm + " " + date1.ToLongTimeString();
                                                                        }
                                                                        catch
                                                                        {
                                                                        }

                                                                        string frm = string.Empty;
                                                                        try
                                                                        {
                                                                            frm = Msg.SenderEmailAddress;
                                                                        }
                                                                        catch
                                                                        {
                                                                        }

                                                                        string toadd = string.Empty;
                                                                        try
                                                                        {
                                                                            toadd = Msg.DisplayTo;
                                                                        }
                                                                        catch
                                                                        {
                                                                        }

                                                                        try
                                                                        {
                                                                            subject = Msg.Subject;

                                                                            if (subject.Length == 0) subject = "";
                                                                        }
                                                                        catch
                                                                        {
                                                                            subject = "";
                                                                        }

                                                                        InBoxClass inboxItem = new InBoxClass { Att = att, Serial = i.ToString(), DateTime = dt, From = frm, To = toadd, Subject = subject.ToString() };
                                                                        AddInboxItem(inboxItem, i);
                                                                        // The row stores the rebuilt message file, so later
                                                                        // appends to it are visible through arrSortedItems.
                                                                        arrSortedItems.Add(currFile34);
                                                                        sortedsrl.Add(i);
                                                                        lblTotalItems.Text = A.A_105() + lvItems.Items.Count;
                                                                    }

                                                                }
                                                            }
                                                        }
                                                    }

                                                    else if (!trin.ToLower().EndsWith(A.A_106()) && !calendarItemFound && !calendarbool)
                                                    {
                                                        // Plain mail is listed only when the entry lacks the
                                                        // suffix from A.A_106(), no calendar item has been
                                                        // seen, and the selection is not a calendar folder.
                                                        // The copy is named with the serial before the
                                                        // increment: with i = 0, the file carries 0 while
                                                        // its row gets serial 1.
                                                        currFile = StoreFolder + A.A_107() + i.ToString() + A.A_108();

                                                        try
                                                        {
                                                            if (System.IO.File.Exists(currFile)) System.IO.File.Delete(currFile);
                                                            // A failed copy leaves no file, and the entry adds
                                                            // no row. A mail that later fails to load leaves its
                                                            // file under the same i, which the next mail entry
                                                            // overwrites.
                                                            System.IO.File.Copy(fullFileName1, currFile, true);
                                                        }
                                                        catch
                                                        {
                                                        }

                                                        if (System.IO.File.Exists(currFile))
                                                        {
                                                            eml = MailMessage.Load(currFile);

                                                            string att = A.A_109();

                                                            Msg = MapiMessage.FromMailMessage(eml, MapiConversionOptions.UnicodeFormat);

                                                            if (Msg.Attachments.Count >= 1) att = A.A_110();

                                                            // i increases only after the message has loaded and
                                                            // converted, so entries that fail to parse use no
                                                            // serial.
                                                            i = i + 1;
                                                            var tm = Msg.DeliveryTime.ToLongDateString();
                                                            var dt = string.Empty;

                                                            try
                                                            {
                                                                var date1 = Msg.DeliveryTime;

                                                                dt = tm + " " + date1.ToLongTimeString();
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            string frm = string.Empty;
                                                            try
                                                            {
                                                                frm = Msg.SenderEmailAddress;
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            string toadd = string.Empty;
                                                            try
                                                            {
                                                                toadd = Msg.DisplayTo;
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            try
                                                            {
                                                                subject = Msg.Subject;

                                                                if (subject.Length == 0) subject = "";
                                                            }
                                                            catch
                                                            {
                                                                subject = "";
                                                            }

                                                            InBoxClass inboxItem = new InBoxClass { Att = att, Serial = i.ToString(), DateTime = dt, From = frm, To = toadd, Subject = subject.ToString() };
                                                            AddInboxItem(inboxItem, i);
                                                            // Each mail row stores its own per-serial copy under
                                                            // StoreFolder.
                                                            arrSortedItems.Add(currFile);
                                                            sortedsrl.Add(i);
                                                            lblTotalItems.Text = A.A_111() + lvItems.Items.Count;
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
                            finally
                            {
                                // ensure we always close it.
                                if (stream != null)
                                    stream.Dispose();
                            }
                        }
                        catch { }

                        #endregion
                    }
                }

                // SetFormControls and then SetLoadingStatus(null, -1) close every successful load.
                // The catch below runs the same two calls in the reverse order.
                SetFormControls();
                SetLoadingStatus(null, -1);

            }
            catch
            {

                // This is reached when an exception escapes every inner handler. The list keeps
                // whatever rows were added before the failure.
                SetLoadingStatus(null, -1);
                SetFormControls();
            }
        }
    }
}
