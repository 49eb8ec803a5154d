/*
 * Moves mailbox files to an IMAP server and then reports the result. startMigrationMbox handles
 * the files in srcMboxFiles one at a time. When user mapping is on, it can swap the shared
 * strEmailUserId and strEmailPassword fields to the mapped target account, or skip the file. It
 * then opens an ImapClient for that file, builds and creates the destination folder, and hands the
 * file and client to ReadFolderStructure. After the loop it writes summary lines with
 * WriteToReportFile, shows one or two dialogs and opens Results.txt. SetCaption picks label
 * strings by intCaptionMode.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Windows.Forms;

using Aspose.Email;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mapi;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using System.Security.Cryptography.X509Certificates;

using iTextSharp.text.pdf;
using System.Diagnostics;

using Microsoft.Identity.Client;

using SharpCompress.Archives;
using SharpCompress.Common;

namespace QuadeRio
{
    public partial class frmMainControl : Form
    {

        void startMigrationMbox()
        {
            try
            {
                // Holds the target email id of the last mapped file, so the two report lines are
                // written only when the account changes between files. Its empty start value never
                // triggers logging, because empty ids are not logged.
                string strPrevEmailId = string.Empty;

                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    Aspose.Email.Clients.Imap.ImapClient objClient = null;
                    try
                    {
                        // Account mapping runs only when chkMapUsers is both
                        // checked and visible. Otherwise strEmailUserId and
                        // strEmailPassword keep their current values for every
                        // file.
                        if (chkMapUsers.Checked && (chkMapUsers.Visible))
                        {
                            #region "MdaemonDomainUserSettings"
                            Action_MigrationStatus(-1);
                            try
                            {
                                string strEmailId = string.Empty;
                                string strUserFolderName = srcMboxFiles[i].ToString();
                                // Assumes each file path starts with strSourceDirectory plus one
                                // separator. For example, with the source "C:\Mail" and the file
                                // "C:\Mail\bob\Inbox.mbx", this leaves "bob\Inbox.mbx" and then
                                // "bob". A shorter path throws here. The catch that closes the
                                // region swallows the exception, and the file is still uploaded
                                // with the current credentials.
                                strUserFolderName = strUserFolderName.Substring(strSourceDirectory.Length + 1);
                                int j = strUserFolderName.IndexOf('\\');
                                if (j != -1) strUserFolderName = strUserFolderName.Substring(0, j);
                                // An empty name means the relative path begins with a backslash.
                                // That file is skipped with no client opened.
                                if (strUserFolderName == "")
                                    continue;
                                // MdaemonUsers and MdaemonUsersMapped are read as
                                // parallel lists. The first case-insensitive name match supplies
                                // the email id, and no match leaves it empty.
                                for (j = 0; j < MdaemonUsers.Count; j++)
                                {
                                    // An index past the end of MdaemonUsersMapped throws here. The
                                    // exception is swallowed and the search goes on with the next
                                    // name.
                                    try
                                    {
                                        string strUserName = MdaemonUsers[j];
                                        if (strUserFolderName.ToLower().Equals(strUserName.ToLower()))
                                        {
                                            strEmailId = MdaemonUsersMapped[j];
                                            break;
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                                // When strEmailId equals the value returned by this call, the else
                                // branch below skips the file.
                                if (strEmailId != A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(2575))
                                {
                                    try
                                    {
                                        bool blAuthFound = false;

                                        // strTargetEmailID and
                                        // strTargetPassword are read in parallel
                                        // by index, and the first exact, case-sensitive match is
                                        // taken.
                                        for (j = 0; j < strTargetEmailID.Count; j++)
                                        {
                                            if (strEmailId == strTargetEmailID[j])
                                            {
                                                blAuthFound = true;
                                                strEmailUserId = strTargetEmailID[j];
                                                strEmailPassword = strTargetPassword[j];
                                                break;
                                            }
                                        }

                                        // This continue is outside the search loop, so it skips
                                        // the whole file when the mapped id has no entry in
                                        // strTargetEmailID.
                                        if (blAuthFound == false) continue;

                                        string strTempEmail = strEmailId;
                                        if (strTempEmail != strPrevEmailId)
                                        {
                                            if (strTempEmail.Length > 0)
                                            {
                                                try
                                                {
                                                    string strMesg = string.Empty;
                                                    strMesg = StringArray2[153];
                                                    strMesg += "  " + strUserFolderName;
                                                    WriteToReportFile(strMesg);

                                                    strMesg = StringArray2[154];
                                                    strMesg += "  " + strTempEmail;
                                                    WriteToReportFile(strMesg);
                                                }
                                                catch { }
                                            }
                                            strPrevEmailId = strTempEmail;
                                        }
                                    }
                                    catch { }
                                }
                                else
                                    continue;
                            }
                            catch { }
                            #endregion "MdaemonDomainUserSettings"
                        }

                        // A new client is made for each file and disposed after that file's
                        // upload, at a stop, or when the file fails.
                        objClient = new Aspose.Email.Clients.Imap.ImapClient(strMdaemonServerName, _iPort, strEmailUserId, strEmailPassword);
                        // ImapClient.Timeout is in milliseconds, so this allows 400 seconds per
                        // operation.
                        objClient.Timeout = 400000;
                        string strFolderName = txtDestinationPath.Text.ToString();

                        // The stop flag is checked once per file, after the client is built.
                        // Breaking here still runs the summary below, and that summary picks
                        // StringArray1[112] for the stopped case.
                        if (c92ca4476c0a49bf9d2f6127427875024)
                        {
                            objClient.Dispose();
                            break;
                        }

                        string strTemp = string.Empty;
                        string folderPath = string.Empty;

                        if (blAddFolders)
                        {
                            // With blAddFolders set, every file goes under the last segment of the
                            // source directory. For example, "C:\Mail\Archive" gives "Archive".
                            // strTemp stays empty and strSourceFileName keeps its previous value.
                            int ipos = strSourceDirectory.ToString().LastIndexOf('\\');
                            if (ipos != -1)
                                folderPath = strSourceDirectory.ToString().Substring(ipos + 1);
                        }
                        else
                        {
                            // This is the file name without its extension, e.g.
                            // "Inbox.mbx" gives "Inbox". The full name is kept in
                            // strSourceFileName. With no backslash in the path,
                            // folderPath stays empty.
                            int ipos = srcMboxFiles[i].ToString().LastIndexOf('\\');
                            if (ipos != -1)
                            {
                                folderPath = srcMboxFiles[i].ToString().Substring(ipos + 1);
                                strSourceFileName = folderPath;
                                folderPath = Path.GetFileNameWithoutExtension(folderPath);
                            }

                            try
                            {
                                // Takes the relative path up to the last "\EYB_Backup" segment.
                                // For example, with the source "C:\Mail" and the file
                                // "C:\Mail\bob\EYB_Backup\Inbox.mbx", strTemp becomes "bob" and
                                // the destination becomes destination\bob\Inbox. Without that
                                // segment, strTemp is empty and the destination is
                                // destination\Inbox.
                                strTemp = srcMboxFiles[i].ToString().Substring(strSourceDirectory.Length + 1);
                                ipos = strTemp.LastIndexOf(@"\EYB_Backup");
                                if (ipos == -1)
                                    strTemp = string.Empty;
                                else
                                    strTemp = strTemp.Substring(0, ipos);
                            }
                            catch
                            {

                            }
                        }

                        try
                        {
                            if (strTemp.Length > 0)
                            {
                                strFolderName = strFolderName + @"\" + strTemp + @"\" + folderPath;
                                // When c78866c75315e40703da4114f768d2e97 is 22, the built path is
                                // dropped for the plain text box value, and no folder is checked
                                // or created.
                                if (c78866c75315e40703da4114f768d2e97 == 22) strFolderName = txtDestinationPath.Text.ToString();
                                else if (!objClient.ExistFolder(strFolderName))
                                {
                                    objClient.CreateFolder(strFolderName);
                                }
                            }
                            else
                            {
                                strFolderName = strFolderName + @"\" + folderPath;
                                if (c78866c75315e40703da4114f768d2e97 == 22) strFolderName = txtDestinationPath.Text.ToString();
                                else if (!objClient.ExistFolder(strFolderName))
                                {
                                    objClient.CreateFolder(strFolderName);
                                }
                            }
                        }
                        catch { }
                        // Runs even when folder creation failed, because that failure is swallowed
                        // by the catch just above. It gets the destination path, the full source
                        // file path and this file's client.
                        ReadFolderStructure(13, null, strFolderName, srcMboxFiles[i].ToString(), "", objClient);
                        try
                        {
                            objClient.Dispose();
                        }
                        catch
                        {

                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception that escapes handling one file ends the whole run. The
                        // summary, the report lines and Results.txt are all skipped, and the
                        // fields are cleared.
                        try { if (objClient != null) objClient.Dispose(); } catch { }
                        MessageBox.Show(ex.Message);
                        ClearAllFields();
                        return;
                    }
                }
                // pst is released once, after all files, before the summary.
                if (pst != null)
                    pst.Dispose();
                string strMessage;
                if (c92ca4476c0a49bf9d2f6127427875024 == true) strMessage = StringArray1[112];
                else strMessage = StringArray1[131];

                // The trimmed text of txtDestinationPath is appended to both the
                // dialog and the log messages.
                string stFolderCount = txtDestinationPath.Text.Trim();
                // Only the values 18, 19, 21, 22 and 23 of c78866c75315e40703da4114f768d2e97 add a
                // suffix. Any other value leaves the completion message unchanged.
                if (c78866c75315e40703da4114f768d2e97 == 18) strMessage += StringArray2[155] + stFolderCount;
                else if (c78866c75315e40703da4114f768d2e97 == 19) strMessage += StringArray2[156] + stFolderCount;
                else if (c78866c75315e40703da4114f768d2e97 == 21) strMessage += StringArray2[157] + stFolderCount;
                else if (c78866c75315e40703da4114f768d2e97 == 22) strMessage += StringArray2[158] + stFolderCount;
                else if (c78866c75315e40703da4114f768d2e97 == 23) strMessage += StringArray2[159] + stFolderCount;


                try
                {
                    string stTransferOption = string.Empty;

                    // For any value other than these five, stTransferOption stays empty, and an
                    // empty line is still passed to WriteToReportFile.
                    if (c78866c75315e40703da4114f768d2e97 == 18) stTransferOption = StringArray2[160] + stFolderCount;
                    else if (c78866c75315e40703da4114f768d2e97 == 19) stTransferOption = StringArray2[161] + stFolderCount;
                    else if (c78866c75315e40703da4114f768d2e97 == 21) stTransferOption = StringArray2[162] + stFolderCount;
                    else if (c78866c75315e40703da4114f768d2e97 == 22) stTransferOption = StringArray2[163] + stFolderCount;
                    else if (c78866c75315e40703da4114f768d2e97 == 23) stTransferOption = StringArray2[164] + stFolderCount;

                    WriteToReportFile(stTransferOption);

                    // Logs the same StringArray1 entry that was chosen for the dialog, so the
                    // report and the dialog agree on stopped versus finished.
                    if (c92ca4476c0a49bf9d2f6127427875024 == true)
                        WriteToReportFile(StringArray1[112]);
                    else
                        WriteToReportFile(StringArray1[131]);
                }
                catch
                {

                }

                // The fields are cleared before the dialog, so they are already reset while the
                // message is showing.
                ClearAllFields();
                DialogResult dr = TopMostMessageBox.Show(strMessage, strMessageBoxCaption);

                // In demo mode a second notice follows, and blRegister
                // picks its text.
                if (blDemo)
                {
                    if (blRegister)
                        strMessage = StringArray2[165];
                    else
                        strMessage = StringArray2[166];
                    DialogResult dr1 = TopMostMessageBox.Show(strMessage, strMessageBoxCaption);
                }

                // The path is joined without a separator, so strInstallationPath must end with a
                // backslash for this to find the file.
                string strInfoFileName = strInstallationPath + @"Results\Results.txt";
                if (File.Exists(strInfoFileName))
                {
                    // The results file opens in Notepad only when it exists. The process is not
                    // awaited.
                    Process p = Process.Start("notepad.exe", strInfoFileName);
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-file handler, such as those in the summary
                // dialogs or in launching Notepad. It then shows the message and clears the
                // fields.
                System.Windows.Forms.DialogResult result1 = MessageBox.Show(ex.Message);
                ClearAllFields();
            }
        }

        #region Tools_options
        /// <summary>
        /// Fills the caption parameters for mode intCaptionMode from 1 to 8. Any
        /// other value leaves every parameter unchanged. Only mode 1 sets strFromIP, and the other
        /// modes keep the caller's value.
        /// </summary>
        void SetCaption(
      ref string strFromEmailAddressCaption,
      ref string strFromPasswordCaption,
      ref string strToEmailAddressCaption,
      ref string strToPasswordCaption,
      ref string strFromIP,
      ref string strToServerIP,
      ref string strFolderPathCaption)
        {
            if (intCaptionMode == 1)
            {
                // Mode 1 is the only mode that sets all seven captions. Its settings match mode 5
                // except for strFromIP and the folder caption.
                strFromEmailAddressCaption = StringArray2[1];
                strFromPasswordCaption = StringArray2[3];
                strToEmailAddressCaption = StringArray2[4];
                strToPasswordCaption = StringArray2[6];
                strFromIP = StringArray2[5];
                strToServerIP = StringArray2[21];
                strFolderPathCaption = "Source MSG Folder";
            }
            else if (intCaptionMode == 2)
            {
                strFromEmailAddressCaption = StringArray2[1];
                strFromPasswordCaption = StringArray2[3];
                // Modes 2 and 3 differ only in the prefix put before StringArray2[690].
                strToEmailAddressCaption = "Exchange Server " + StringArray2[690];
                strToPasswordCaption = StringArray2[7];
                strToServerIP = StringArray2[21];
                strFolderPathCaption = "Source MSG Folder";
            }
            else if (intCaptionMode == 3)
            {
                strFromEmailAddressCaption = StringArray2[1];
                strFromPasswordCaption = StringArray2[3];
                strToEmailAddressCaption = "Office365 " + StringArray2[690];
                strToPasswordCaption = StringArray2[7];
                strToServerIP = StringArray2[21];
                strFolderPathCaption = "Source MSG Folder";
            }
            else if (intCaptionMode == 4)
            {
                strFromEmailAddressCaption = StringArray2[1];
                strFromPasswordCaption = StringArray2[3];
                // Mode 4 is the only one that uses StringArray2[725] and [726] for the target
                // captions. Like mode 7, it takes the server caption from StringArray2[698] and
                // not [21].
                strToEmailAddressCaption = "Office365 " + StringArray2[725];
                strToPasswordCaption = StringArray2[726];
                strToServerIP = StringArray2[698];
                strFolderPathCaption = "Source MSG Folder";
            }
            else if (intCaptionMode == 5)
            {
                strFromEmailAddressCaption = StringArray2[1];
                strFromPasswordCaption = StringArray2[3];
                strToEmailAddressCaption = StringArray2[4];
                strToPasswordCaption = StringArray2[6];
                strToServerIP = StringArray2[21];
                strFolderPathCaption = StringArray2[29];
            }
            else if (intCaptionMode == 6)
            {
                // Modes 6 to 8 switch the source captions to StringArray2[8] and [27]. Modes 1 to
                // 5 use [1] and [3].
                strFromEmailAddressCaption = StringArray2[8];
                strFromPasswordCaption = StringArray2[27];
                strToEmailAddressCaption = StringArray2[4];
                strToPasswordCaption = StringArray2[6];
                strToServerIP = StringArray2[21];
                strFolderPathCaption = StringArray2[29];
            }
            else if (intCaptionMode == 7)
            {
                strFromEmailAddressCaption = StringArray2[8];
                strFromPasswordCaption = StringArray2[27];
                strToEmailAddressCaption = StringArray2[4];
                strToPasswordCaption = StringArray2[6];
                strToServerIP = StringArray2[698];
                // Modes 7 and 8 use StringArray2[9] for the folder caption. Modes 5 and 6 use
                // [29], and modes 1 to 4 use the literal text.
                strFolderPathCaption = StringArray2[9];
            }
            else if (intCaptionMode == 8)
            {
                strFromEmailAddressCaption = StringArray2[8];
                strFromPasswordCaption = StringArray2[27];
                strToEmailAddressCaption = StringArray2[4];
                strToPasswordCaption = StringArray2[6];
                strToServerIP = StringArray2[21];
                strFolderPathCaption = StringArray2[9];
            }
        }
        #endregion
    }
}
