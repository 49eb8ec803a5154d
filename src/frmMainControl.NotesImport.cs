/*
 * Converts a set of mailbox files into Lotus Notes databases through the Domino COM session. It
 * also builds a file name for one message from its subject, sender and date. FolderImport starts a
 * Notes session and works out the template version digits. For each path in srcMboxFiles it
 * creates a new database from the mail template under txtDestinationPath and hands the path to
 * ReadFolderStructure while ndsMailDatabase holds that database. It then reports the outcome in
 * message boxes and the report file and opens the destination folder. ConstructFileName picks one
 * of ten name layouts by the value in intLotusNotesMajorVersion.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;


using Aspose.Email;
using Aspose.Email.Mapi;

namespace QuadeRio
{
    public partial class frmMainControl : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs the whole import from shared form state: srcMboxFiles, strSourceDirectory,
        /// blAddFolders, txtDestinationPath and the flag c92ca4476c0a49bf9d2f6127427875024. A
        /// session failure returns early, a database failure ends the loop, and any other unhandled
        /// exception reaches the outer catch.
        /// </summary>
        private void FolderImport()
        {
            string xstrLotusNotesMajorVersion = string.Empty;
            string strLotusNotesVersion;
            string strNotesMailDatabaseURL;
            int iCounter;

            string strSourceFolderName = string.Empty;
            string strDestinationFolderName = string.Empty;

            string strErrMsg;
			try
			{
                try
                {
                    SetWizStepImages(-1);
                    //------------------------------------------------------------------
                    // First Initialize Lotus Notes Session Variables
                    //------------------------------------------------------------------

                    oNotesSession = new Domino.NotesSessionClass();

                    oNotesSession.Initialize("");

                    // The NotesVersion text is reduced to digits for the template URL below. For
                    // example, "8.5.3" becomes "8.5" and then "85", "9.0.1" becomes "9.0" and
                    // then "9", and "10.0.1" becomes "10." and then "10".
                    strLotusNotesVersion = oNotesSession.NotesVersion;
                    strLotusNotesVersion = strLotusNotesVersion.Replace(FileImportMain.strLANGSTR313, ""); 
                    // Substring(0, 3) throws when the cleaned version text has fewer than three
                    // characters; that exception lands in the catch below and the import stops
                    // with the initialization message.
                    xstrLotusNotesMajorVersion = strLotusNotesVersion.Substring(0, 3);
                    if (xstrLotusNotesMajorVersion.Length > 0)
                    {
                        xstrLotusNotesMajorVersion = xstrLotusNotesMajorVersion.TrimEnd('0');
                        xstrLotusNotesMajorVersion = xstrLotusNotesMajorVersion.Replace(".", "");
                    }
                }
                catch
                {
                    strErrMsg = "Unable to initialize the Lotus Notes session.";
                    TopMostMessageBox.Show(strErrMsg, strMessageBoxCaption, MessageBoxButtons.OK);
                    ClearAllFields();
                    return;
                }

                blNsfURL = true;
                

                for (int inumberofMboxFiles = 0; inumberofMboxFiles < srcMboxFiles.Count; inumberofMboxFiles = inumberofMboxFiles + 1)
                {
                    // Errors raised outside the inner handlers are swallowed by the outer catch,
                    // and the loop continues with the next file.
                    try
                    {
                        // Checked at the top of each pass, so a stop request takes effect between
                        // files rather than inside one; the same flag later selects the closing
                        // messages and report lines.
                        if (c92ca4476c0a49bf9d2f6127427875024 == true)
                        {
                            break;
                        }
                        strDestinationFolderName = "";
                        strSourceFolderName = "";
                        // With blAddFolders false, each file gets a database named after the file,
                        // placed in a subfolder that mirrors its location under
                        // strSourceDirectory. With it true, the name comes from the source
                        // directory's last segment and no subfolder is used.
                        if (blAddFolders == false)
                        {
                            iCounter = srcMboxFiles[inumberofMboxFiles].ToString().LastIndexOf("\\");
                            if (iCounter != -1)
                            {
                                strDestinationFolderName = srcMboxFiles[inumberofMboxFiles].ToString().Substring(iCounter + 1);
                                strDestinationFolderName = Path.GetFileNameWithoutExtension(strDestinationFolderName);
                            }

                            try
                            {
                                // Example: with strSourceDirectory C:\in and file
                                // C:\in\a\b\x.mbox, the relative part is a\b\x.mbox, which becomes
                                // a\b after cutting at the last backslash, while the destination
                                // name above is x. A file directly in C:\in leaves no backslash,
                                // so the subfolder is empty. If Substring throws, the empty catch
                                // also leaves it empty.
                                strSourceFolderName = srcMboxFiles[inumberofMboxFiles].ToString().Substring(strSourceDirectory.Length + 1);
                                iCounter = strSourceFolderName.LastIndexOf("\\");
                                if (iCounter == -1)
                                {
                                    strSourceFolderName = "";
                                }
                                else strSourceFolderName = strSourceFolderName.Substring(0, iCounter);
                            }
                            catch
                            {

                            }
                        }
                        else
                        {
                            // Only the last folder name of the source directory is used, and the
                            // subfolder stays empty, so with blAddFolders true every pass of the
                            // loop builds the same database path.
                            iCounter = strSourceDirectory.ToString().LastIndexOf("\\");
                            if (iCounter != -1)
                            {
                                strDestinationFolderName = strSourceDirectory.ToString().Substring(iCounter + 1);
                            }
                        }

                        try
                        {
                            // Clearing both fields first means neither still refers to the
                            // previous file's database if creation below fails.
                            ndsMailArchiveDatabase = null;
                            ndsMailDatabase = null;
                            Domino.NotesDatabase dbTemp = null;
                            string xstrNotesFileName;
                            if (strSourceFolderName.Length > 0)
                            {
                                // strNotesDBURL records a .box.nsf path, while the database
                                // actually created uses the same stem with .nsf; both sit under a
                                // subfolder named like the source subfolder.
                                strNotesDBURL = txtDestinationPath.Text + "\\" + strSourceFolderName + "\\" + strDestinationFolderName + ".box.nsf";
                                xstrNotesFileName = txtDestinationPath.Text + "\\" + strSourceFolderName + "\\" + strDestinationFolderName + ".nsf";

                                strNotesMailDatabaseURL = "notes://" + xstrLotusNotesMajorVersion + "/" + FileImportMain.strLANGSTR314 + ".nsf";
                                dbTemp = oNotesSession.GetDatabase("", strNotesMailDatabaseURL, true);
                                // With an empty server name the new database is created at the
                                // given local path from the template, and the true argument asks
                                // it to inherit the template's design.
                                ndsMailDatabase = dbTemp.CreateFromTemplate("", xstrNotesFileName, true, 0);
                                // The ACL entry named by strLANGSTR319 is given reader access
                                // right after creation, before any messages are written.
                                ndsMailDatabase.GrantAccess(FileImportMain.strLANGSTR319, Domino.ACLLEVEL.ACLLEVEL_READER);
                                
                            }
                            else
                            {
                                strNotesDBURL = txtDestinationPath.Text + "\\" + strDestinationFolderName + ".box.nsf";
                                xstrNotesFileName = txtDestinationPath.Text + "\\" + strDestinationFolderName + ".nsf";
                                strNotesMailDatabaseURL = "notes://" + xstrLotusNotesMajorVersion + "/" + FileImportMain.strLANGSTR314 + ".nsf";
                                dbTemp = oNotesSession.GetDatabase("", strNotesMailDatabaseURL, true);
                                ndsMailDatabase = dbTemp.CreateFromTemplate("", xstrNotesFileName, true, 0);
                                ndsMailDatabase.GrantAccess(FileImportMain.strLANGSTR319, Domino.ACLLEVEL.ACLLEVEL_READER);
                            }

                            // The new database reaches ReadFolderStructure only through
                            // ndsMailDatabase, which is set before this call and cleared right
                            // after it.
                            ReadFolderStructure(10, null, "", srcMboxFiles[inumberofMboxFiles].ToString(), "", null);
                            ndsMailArchiveDatabase = null;
                            ndsMailDatabase = null;
                            dbTemp = null;
                        }
                        catch
                        {
                            // Any failure in creating or filling a database shows strLANGSTR316
                            // and breaks out of the loop, so the remaining files are skipped but
                            // the summary below still runs.
                            strErrMsg = FileImportMain.strLANGSTR316;
                            TopMostMessageBox.Show(strErrMsg, strMessageBoxCaption, MessageBoxButtons.OK);
                            break;
                        }
                    }

                    catch
                    {

                    }
                }
                try
                {
                    // Only the reference is cleared; no call here ends the session.
                    oNotesSession = null;
                }
                catch
                {

                }
                string strMessage;
                
                // The stop flag chooses between strLANGSTR539 and strLANGSTR540, and the
                // destination path is appended after strLANGSTR309.
                if (c92ca4476c0a49bf9d2f6127427875024 == true)
                    strMessage = FileImportMain.strLANGSTR539;
                else
                    strMessage = FileImportMain.strLANGSTR540;
                strMessage = strMessage + FileImportMain.strLANGSTR309 + txtDestinationPath.Text.Trim();
       
                try
                {
                    string strMsg;
                    strMsg = FileImportMain.strLANGSTR489 + txtDestinationPath.Text.Trim();
                    // The report repeats the destination path and records whether the run was
                    // stopped; errors while writing it are ignored so they cannot block the
                    // closing messages.
                    WriteToReportFile(strMsg);
                    if (c92ca4476c0a49bf9d2f6127427875024 == true)
                    {
                        WriteToReportFile(FileImportMain.strLANGSTR490);
                    }
                    else
                    {
                        WriteToReportFile(FileImportMain.strLANGSTR491);
                    }
                }
                catch
                {

                }
                
                string sPath;
                // The destination path is copied before ClearAllFields runs, and this copy is what
                // the folder check at the end uses.
                string strSelectedDirectoryName = txtDestinationPath.Text;
                ClearAllFields();
                System.Windows.Forms.DialogResult result = TopMostMessageBox.Show(strMessage, strMessageBoxCaption);
                // In demo mode a second notice follows, its text chosen by
                // blCollaborationFolderFound.
                if (blDemo == true)
                {
                    if (blCollaborationFolderFound == true)
                        strMessage = FileImportMain.strLANGSTR323;
                    else
                        strMessage = FileImportMain.strLANGSTR385;
                    result = TopMostMessageBox.Show(strMessage, strMessageBoxCaption);
                }
                // The guide is opened through explorer.exe only if it exists in
                // strInstallationPath; the destination folder is then opened the same way if it
                // exists.
                sPath = strInstallationPath + "\\Online Guide_MboxToNSF.pdf";
                if(File.Exists(sPath))
                {
                    System.Diagnostics.Process proc;
                    proc = System.Diagnostics.Process.Start("explorer.exe", sPath);
                }

                if (Directory.Exists(strSelectedDirectoryName)==true)
                  System.Diagnostics.Process.Start("explorer.exe", strSelectedDirectoryName);
            }
			catch(System.Exception e)
			{
                // Any exception not handled above shows its raw message and resets the form.
                MessageBox.Show(e.Message);
                ClearAllFields();
            }
        }

        /// <summary>
        /// Builds a name from the MIME subject and sender and the MAPI delivery time. Here
        /// intLotusNotesMajorVersion only selects the layout, and any value outside 0 to 9 returns
        /// an empty string.
        /// </summary>
        private string ConstructFileName(MapiMessage thisMessage, MailMessage thisMimeMessage, int iDateFormat)
        {
            string xFileName = string.Empty;
            string sDateTime = string.Empty;
            string sFrom = string.Empty;
            string sdt = string.Empty;
            string sMonth = string.Empty;
            string sYear = string.Empty;
            string sHour = string.Empty;
            string sMin = string.Empty;
            string sSec = string.Empty;
            try
            {
                // sDateTime holds the trimmed subject, not a date. Each of : * ? > < | " \ / tab
                // and newline becomes an underscore, so "Re: a/b" becomes "Re_ a_b". A null
                // subject throws in ToString, and the empty catch leaves this part empty.
                if (thisMimeMessage.Subject.ToString().Length > 0)
                {
                    sDateTime = thisMimeMessage.Subject.ToString();
                    sDateTime = sDateTime.Trim();

                    sDateTime = sDateTime.Replace(':', '_');
                    sDateTime = sDateTime.Replace('*', '_');
                    sDateTime = sDateTime.Replace('?', '_');
                    sDateTime = sDateTime.Replace('>', '_');
                    sDateTime = sDateTime.Replace('<', '_');

                    sDateTime = sDateTime.Replace('|', '_');
                    sDateTime = sDateTime.Replace('\"', '_');
                    sDateTime = sDateTime.Replace('\\', '_');
                    sDateTime = sDateTime.Replace('/', '_');
                    sDateTime = sDateTime.Replace('\t', '_');
                    sDateTime = sDateTime.Replace('\n', '_');

                }
            }
            catch
            {
            }
            try
            {
                // The sender text from From.ToString gets the same replacements as the subject,
                // and a failure likewise leaves it empty.
                if (thisMimeMessage.From.ToString().Length > 0)
                {
                    sFrom = thisMimeMessage.From.ToString();
                    sFrom = sFrom.Trim();

                    sFrom = sFrom.Replace(':', '_');
                    sFrom = sFrom.Replace('*', '_');
                    sFrom = sFrom.Replace('?', '_');
                    sFrom = sFrom.Replace('>', '_');
                    sFrom = sFrom.Replace('<', '_');

                    sFrom = sFrom.Replace('|', '_');
                    sFrom = sFrom.Replace('\"', '_');
                    sFrom = sFrom.Replace('\\', '_');
                    sFrom = sFrom.Replace('/', '_');
                    sFrom = sFrom.Replace('\t', '_');
                    sFrom = sFrom.Replace('\n', '_');

                }
            }
            catch
            {

            }

            try
            {
                // Day, month, hour, minute and second are padded to two digits, so day 7 becomes
                // "07"; the year is used as it is.
                sdt = thisMessage.DeliveryTime.Day.ToString();
                sMonth = thisMessage.DeliveryTime.Month.ToString();
                if (sdt.Length == 1)
                    sdt = "0" + sdt;
                if (sMonth.Length == 1)
                    sMonth = "0" + sMonth;
                sYear = thisMessage.DeliveryTime.Year.ToString();
                sHour = thisMessage.DeliveryTime.Hour.ToString();

                if (sHour.Length == 1)
                    sHour = "0" + sHour;
                sMin = thisMessage.DeliveryTime.Minute.ToString();
                if (sMin.Length == 1)
                    sMin = "0" + sMin;
                sSec = thisMessage.DeliveryTime.Second.ToString();
                if (sSec.Length == 1)
                    sSec = "0" + sSec;
            }
            catch
            {
                // If reading DeliveryTime throws, the MIME Date fills the same parts; an exception
                // here is not caught and leaves the method.
                sdt = thisMimeMessage.Date.Day.ToString();
                sMonth = thisMimeMessage.Date.Month.ToString();
                if (sdt.Length == 1)
                    sdt = "0" + sdt;
                if (sMonth.Length == 1)
                    sMonth = "0" + sMonth;
                sYear = thisMimeMessage.Date.Year.ToString();
                sHour = thisMimeMessage.Date.Hour.ToString();

                if (sHour.Length == 1)
                    sHour = "0" + sHour;
                sMin = thisMimeMessage.Date.Minute.ToString();
                if (sMin.Length == 1)
                    sMin = "0" + sMin;
                sSec = thisMimeMessage.Date.Second.ToString();
                if (sSec.Length == 1)
                    sSec = "0" + sSec;
            }

            if (intLotusNotesMajorVersion == 0)
            {
                // Layout 0 puts the subject first and the date as dd-MM-yyyy. Layouts 1 and 8 use
                // year-first dates, 2 and 3 day-first, and 7 month-first.
                xFileName = sDateTime + "_" + sdt + "-" + sMonth + "-" + sYear;

            }
            else if (intLotusNotesMajorVersion == 1)
            {
                xFileName = sFrom + "_" + sDateTime + "_" + sYear + "-" + sMonth + "-" + sdt;

            }
            else if (intLotusNotesMajorVersion == 2)
            {
                xFileName = sFrom + "_" + sDateTime + "_" + sdt + "-" + sMonth + "-" + sYear;

            }
            else if (intLotusNotesMajorVersion == 3)
            {
                xFileName = sdt + "-" + sMonth + "-" + sYear + "_" + sFrom + "_" + sDateTime;

            }
            else if (intLotusNotesMajorVersion == 4)
            {
                // Only layouts 4, 5 and 6 include the time. Layout 4 gives
                // yyyy-MM-dd__HH_mm_ss_from_subject, while 5 and 6 join hour and minute without a
                // separator, so 09 and 05 become 0905.
                xFileName = sYear + "-" + sMonth + "-" + sdt + "__" + sHour + "_" + sMin + "_" + sSec + "_" + sFrom + "_" + sDateTime;

            }
            else if (intLotusNotesMajorVersion == 5)
            {
                xFileName = sYear + "-" + sMonth + "-" + sdt + "-" + sHour + sMin;

            }
            else if (intLotusNotesMajorVersion == 6)
            {
                xFileName = sFrom + "_" + sYear + "-" + sMonth + "-" + sdt + "-" + sHour + sMin;

            }
            else if (intLotusNotesMajorVersion == 7)
            {
                xFileName = sMonth + "-" + sdt + "-" + sYear + "_" + sDateTime + "_" + sFrom;

            }
            else if (intLotusNotesMajorVersion == 8)
            {
                xFileName = sYear + "-" + sMonth + "-" + sdt + "_" + sFrom + "_" + sDateTime;

            }
            else if (intLotusNotesMajorVersion == 9)
                xFileName = iDateFormat.ToString();
            // For layout 9 the name is just the iDateFormat number as text, with no message data;
            // no layout adds a file extension.
            return xFileName;
        }
    }
}
