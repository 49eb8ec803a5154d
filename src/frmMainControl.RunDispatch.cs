using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;

namespace QuadeRio
{
    /// <summary>The modes ReadFolderStructure writes in, as the conversion routines name them.</summary>
    public static class ConvertCallMethod
    {
        public const int MSG = 1;
        public const int EML = 2;
        public const int PDF = 3;
        public const int DOC = 7;
    }

    public partial class frmMainControl
    {
        #region Run state
        // The output-format index, the abort flag and the demo notice choice.
        int c78866c75315e40703da4114f768d2e97;
        bool c92ca4476c0a49bf9d2f6127427875024;
        bool blRegister;
        int intSubOptionIndex, intCaptionMode, KS_Val;
        // Counters the reset clears, and the run's timestamp.
        string c18eedd4ec258abc43445537c00aacd5d = string.Empty, strMigrationTimeStamp = string.Empty;
        int ceedaa933b9eb8a33e407c716a2b9543d;
        List<string> c67cf7c1d60590d43e264ef9798d9d1bc = new List<string>(), c02c70a2fc35286a51ddad1a14e5bf1f0 = new List<string>();
        // The result file the report is written to and the helper tools are given.
        string strResultFilePath;
        // Paths the format options prepare: the companion file, the Notes calendar and the import base.
        string strCompanionFilePath, strCalendarNsfPath, strBaseImportPath, destMailFile;
        bool blCalendarFound;
        string strCopyModifiedBefore, strSourceFileName, c547c69e59b8e6496ebf138b39bf85c1d;
        int oldComboIndex2, oldMboxImportComboIndex;
        #endregion

        #region Server state
        // IMAP: the account's password and the mapped targets; Exchange: the mapped users' state.
        string strEmailPassword;
        List<string> MdaemonUsersMapped = new List<string>(), strTargetEmailID = new List<string>(), strTargetPassword = new List<string>();
        bool bollGetmailbox, blConfigIncludeNotifyMigrationEmail, blCollaborationFolderFound;
        int bytSelectedApp;
        string strRawFileName, strCurrentDestinationFolder, strImpersonatedUser, strMigrationLogPrefix;
        ExchangeMailboxInfo mailboxInfo;
        string StrScopeToAccessUSAADParties = "https://outlook.office365.com/EWS.AccessAsUser.All";
        string strRoot = string.Empty, strDestinationRootFolder = string.Empty;
        string _strCalendar = "Calendar", _strContacts = "Contacts", _strTasks = "Tasks";
        // Gmail's folder names as they arrive in a path with "\" between levels; the calendar and
        // contacts markers are the nine characters MimicConnectExchange cuts out.
        string _strFolderNameToDelimitGmail = @"[Gmail]\", _strGmailFolderProcessing = @"[Gmail]\All Mail";
        string _strGmailFolderNotes = @"[Gmail]\Notes", _strGmailNotes = @"[Gmail]\";
        string _strGmailFolderTask = @"[Gmail]\Tasks", _strGmailFolderTaskPriorToDelimit = @"[Gmail]\";
        string _strGmailFolderInboxRoot = @"[Gmail]\Inbox", _strGmailInboxRootToRemovePriorToDelimit = @"[Gmail]\";
        string _strGmailFolderDeletedItems = @"[Gmail]\Trash", _strGmailDeletedItems = @"[Gmail]\";
        string _strGmailFolderDrafts = @"[Gmail]\Drafts", _strGmailDrafts = @"[Gmail]\";
        string _strGmailFolderSentItems = @"[Gmail]\Sent Mail", _strGmailFolderSentItemsSlashed = "[Gmail]/Sent Mail";
        string _strGmailSentItemsRoot = @"[Gmail]\", _strGmailSentItemsSlashed = "[Gmail]/";
        string _strGmailFolderOutbox = @"[Gmail]\Outbox", _strGmailOutbox = @"[Gmail]\";
        string _strGmailFolderJournal = @"[Gmail]\Journal", _strGmailJournal = @"[Gmail]\";
        string _strGmailFolderCalendar = @"Calendar\", _strGmailCalendar = @"[Gmail]\";
        string _strGmailFolderContacts = @"Contacts\", _strGmailContacts = @"[Gmail]\";
        // Lotus Notes: the databases FolderImport writes into.
        Domino.NotesDatabase ndsMailDatabase, ndsMailArchiveDatabase;
        string strNotesDBURL;
        int intLotusNotesMajorVersion;
        #endregion

        /// <summary>Runs after the controls are initialised: the result file, the label set, the licence
        /// and the title.</summary>
        private void PrepareForm()
        {
            strResultFilePath = Path.Combine(strInstallationPath ?? string.Empty, "Results", "Results.txt");
            // Folder names are read in the interface's label set.
            KS_Val = 1;
            m_SelectLicense();
            CenterFormTitle();
        }

        /// <summary>Appends a line to the run's report, the result file "Open report" shows.</summary>
        private void WriteToReportFile(string line)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(strResultFilePath));
                File.AppendAllText(strResultFilePath, line + Environment.NewLine);
            }
            catch
            {
            }
        }

        /// <summary>Whether the file handed to the external tool is there once the tool has run.</summary>
        private bool ResultFileExists()
        {
            return File.Exists(strResultFilePath);
        }

        #region Start threads: one per output-format group of btnStart_Click
        // Index 0: the PST store, one per source or combined (start(), the "MBOX Code" region).
        private void Start_LotusDominoMessage()
        {
            start();
        }

        // Index 1: EML files in the source folder tree.
        private void Start_EMLMessage()
        {
            StartConversionEML2PST();
        }

        // Index 13: the same EML conversion as index 1.
        private void Start_AAMessage()
        {
            Start_EMLMessage();
        }

        // Index 4: XPS documents.
        private void Start_PSTMessage()
        {
            StartConversionXPS2PST();
        }

        // Indexes 5 and 6: MSG files, 5 one folder per source, 6 in the source folder tree.
        private void Start_MSGMessage()
        {
            if (c78866c75315e40703da4114f768d2e97 == 6)
                StartConversionMSG2PST();
            else
                btn_Submit_Folder_Click();
        }

        // Index 7: Lotus Notes files.
        private void Start_NSFMessage()
        {
            StartConversionNSF2PST();
        }

        // Index 8: Word documents in the source folder tree.
        private void Start_OutlookMessage()
        {
            StartConversionDOC2PST();
        }

        // Index 9: new Lotus Notes databases from the mail template.
        private void Start_LotusNotesMessage()
        {
            FolderImport();
        }

        // Indexes 2, 3 and 10, and 11 and 12 through their option boxes: Word (2, 11), PDF (3, 12) or
        // EML (10) files, one folder per source.
        private void Start_Message()
        {
            if (chkPdfOption.Checked || c78866c75315e40703da4114f768d2e97 == 3)
                btn_PDF_Submit_Click();
            else if (chkWordOption.Checked || c78866c75315e40703da4114f768d2e97 == 2)
                btn_Submit_Click();
            else
                btn_EML_Submit_Click();
        }

        // Index 15: EML files into the Lotus Notes calendar folder btnStart_Click prepared.
        private void Start_EXCHANGE()
        {
            btn_EML_Submit_Click();
        }

        // Index 14: one metadata CSV of every source's mails.
        private void Start_LotusDominoCSV()
        {
            string strCsvFile = txtDestinationPath.Text.Trim();
            foreach (string strSource in srcMboxFiles)
            {
                if (c92ca4476c0a49bf9d2f6127427875024)
                    break;
                ReadFolderStructure(14, null, strCsvFile, strSource, string.Empty, null);
            }
            string strMessage = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(c92ca4476c0a49bf9d2f6127427875024 ? 5817 : 5856)
                + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5925) + strCsvFile;
            WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5992) + strCsvFile);
            ClearAllFields();
            TopMostMessageBox.Show(strMessage, strMessageBoxCaption);
        }
        #endregion

        #region Messages into their target
        /// <summary>
        /// Reads the MBOX file sourceFile and writes each message that passes the filters to the
        /// target the mode names: 0 the PST folder, 1 MSG and 2 EML files, 3 PDF, 6 XPS and 7 DOC
        /// documents in the folder target, 5 a Notes database beside it, 10 the database FolderImport
        /// created, 11 and 24 the Exchange folder chosen for the run, 13 the IMAP folder target, and
        /// 14 rows of the metadata CSV target. A set abort flag stops it between messages.
        /// </summary>
        private void ReadFolderStructure(int mode, FolderInfo pstFolder, string target, string sourceFile, string strExtra, ImapClient imapClient)
        {
            Domino.NotesDatabase database = mode == 10 ? ndsMailDatabase
                : mode == 5 ? new Domino.NotesSessionClass().GetDatabase(string.Empty, target + ".nsf", true) : null;
            int iCount = 0;
            using (MboxrdStorageReader reader = new MboxrdStorageReader(sourceFile, false))
            {
                for (MailMessage mail = reader.ReadNextMessage(); mail != null && !c92ca4476c0a49bf9d2f6127427875024; mail = reader.ReadNextMessage())
                {
                    MapiMessage mapi = MapiMessage.FromMailMessage(mail);
                    if (!IsDataExist(mapi, mail.Body, mapi.DeliveryTime))
                        continue;
                    iCount++;
                    try
                    {
                        WriteMessage(mode, pstFolder, target, database, imapClient, mail, mapi, iCount);
                    }
                    catch (Exception ex)
                    {
                        WriteToReportFile(sourceFile + ": " + mapi.Subject + ": " + ex.Message);
                    }
                    // The bar runs over again after each hundred mails.
                    Action_UpdateProgressBar(iCount % 100);
                    Action_ExchageCount(iCount);
                }
            }
        }

        private void WriteMessage(int mode, FolderInfo pstFolder, string target, Domino.NotesDatabase database, ImapClient imapClient, MailMessage mail, MapiMessage mapi, int iCount)
        {
            switch (mode)
            {
                case 0:
                    pstFolder.AddMessage(mapi);
                    break;
                case ConvertCallMethod.MSG:
                    mail.Save(OutputFile(target, mapi, mail, iCount, ".msg"), SaveOptions.DefaultMsgUnicode);
                    break;
                case ConvertCallMethod.EML:
                    mail.Save(OutputFile(target, mapi, mail, iCount, ".eml"));
                    break;
                case ConvertCallMethod.PDF:
                    WritePdf(OutputFile(target, mapi, mail, iCount, ".pdf"), mapi);
                    break;
                case 6:
                case ConvertCallMethod.DOC:
                    string strText = Path.GetTempFileName();
                    File.WriteAllText(strText, MessageText(mapi), Encoding.UTF8);
                    (useOffice ?? new SautinSoft.UseOffice()).ConvertFile(strText, OutputFile(target, mapi, mail, iCount, mode == 6 ? ".xps" : ".doc"),
                        mode == 6 ? SautinSoft.UseOffice.eDirection.TXT_to_XPS : SautinSoft.UseOffice.eDirection.TXT_to_DOC);
                    File.Delete(strText);
                    break;
                case 5:
                case 10:
                    Domino.NotesDocument document = database.CreateDocument();
                    document.ReplaceItemValue("Form", "Memo");
                    document.ReplaceItemValue("Subject", mapi.Subject);
                    document.ReplaceItemValue("From", mapi.SenderEmailAddress);
                    document.ReplaceItemValue("SendTo", mapi.DisplayTo);
                    document.ReplaceItemValue("CopyTo", mapi.DisplayCc);
                    document.ReplaceItemValue("PostedDate", mapi.DeliveryTime);
                    document.ReplaceItemValue("Body", mapi.Body);
                    document.Save(true, false);
                    break;
                case 11:
                case 24:
                    Client.AppendMessage(destinationFolderInfo.Uri, mail);
                    break;
                case 13:
                    imapClient.AppendMessage(target, mail);
                    break;
                case 14:
                    bool blNew = !File.Exists(target);
                    using (StreamWriter csv = new StreamWriter(target, true, new UTF8Encoding(false)))
                    {
                        if (blNew)
                            csv.WriteLine("Subject,From,To,Cc,Date,Attachments");
                        csv.WriteLine(string.Join(",", new[] { mapi.Subject, mapi.SenderEmailAddress, mapi.DisplayTo, mapi.DisplayCc,
                            mapi.DeliveryTime.ToString("yyyy-MM-dd HH:mm:ss"), mapi.Attachments.Count.ToString() }.Select(v => "\"" + (v ?? "").Replace("\"", "\"\"") + "\"")));
                    }
                    break;
            }
        }

        /// <summary>A file in the folder named as ConstructFileName names the message, made unique.</summary>
        private string OutputFile(string folder, MapiMessage mapi, MailMessage mail, int iCount, string strExtension)
        {
            string strName = ConstructFileName(mapi, mail, iCount);
            if (strName.Trim().Length == 0)
                strName = iCount.ToString();
            string strFile = Path.Combine(folder, strName + strExtension);
            for (int i = 1; File.Exists(strFile); i++)
                strFile = Path.Combine(folder, strName + "_" + i + strExtension);
            return strFile;
        }

        private static string MessageText(MapiMessage mapi)
        {
            return "Subject: " + mapi.Subject + Environment.NewLine + "From: " + mapi.SenderEmailAddress + Environment.NewLine
                + "To: " + mapi.DisplayTo + Environment.NewLine + "Cc: " + mapi.DisplayCc + Environment.NewLine
                + "Date: " + mapi.DeliveryTime + Environment.NewLine + Environment.NewLine + mapi.Body;
        }

        private static void WritePdf(string strFile, MapiMessage mapi)
        {
            using (FileStream stream = File.Create(strFile))
            {
                iTextSharp.text.Document document = new iTextSharp.text.Document();
                iTextSharp.text.pdf.PdfWriter.GetInstance(document, stream);
                document.Open();
                foreach (string strLine in MessageText(mapi).Split(new[] { Environment.NewLine }, StringSplitOptions.None))
                    document.Add(new iTextSharp.text.Paragraph(strLine));
                document.Close();
            }
        }
        #endregion

        #region Servers: the transfer threads, mapped migrations and their helpers
        // The thread StartExchangeThread starts: index 17 moves into the Exchange mailbox, 16 and 20
        // into Office 365.
        private void RunExchangeTransfer()
        {
            if (c78866c75315e40703da4114f768d2e97 == 17)
                StartSimpleConversion();
            else
                StartSimpleConversionCloud();
        }

        // Index 16: each mapped user's files into that Office 365 mailbox.
        private void MigrationExchangeToExchange()
        {
            chkPST.Checked = true;
            StartExchangeThread();
        }

        // Index 17: each mapped user's files into that Exchange mailbox; the same run as index 16.
        private void MigrationOutlookToOutlook()
        {
            MigrationExchangeToExchange();
        }

        // The IMAP indexes: each mapped user's files into that account.
        private void FileConversion()
        {
            StartImapThread();
        }

        /// <summary>Shown when the signed-in account may not impersonate the target user.</summary>
        private void ShowPermissionsUndefinedPage()
        {
            TopMostMessageBox.Show("The signed-in account has no impersonation rights on " + strImpersonatedUser
                + ". Grant them, then press OK to try again.", strMessageBoxCaption);
        }

        /// <summary>Puts the well-known folder names into their standard form.</summary>
        private void HandleI18NSubs(ref string strDeletedItems, ref string strInbox, ref string strOutbox, ref string strDrafts,
            ref string strSentItems, ref string strCalendar, ref string strContacts)
        {
            SubExtensionCheck(ref strDeletedItems);
            SubExtensionCheck(ref strInbox);
            SubExtensionCheck(ref strOutbox);
            SubExtensionCheck(ref strDrafts);
            SubExtensionCheck(ref strSentItems);
            SubExtensionCheck(ref strCalendar);
            SubExtensionCheck(ref strContacts);
        }

        /// <summary>With batch targets picked, each source user goes to its own target account.</summary>
        private void rdbEmailIDs_CheckedChanged(object sender, EventArgs e)
        {
            chkMapUsers.Checked = chkFreeEmail.Checked && strTargetEmailID.Count > 0;
        }

        /// <summary>Marks the wizard step; -1 is a run under way, which shows its progress bar.</summary>
        private void SetWizStepImages(int iStep)
        {
            if (progressBar1.InvokeRequired)
                Invoke(new UpdateProgressDelegate(SetWizStepImages), iStep);
            else
                progressBar1.Visible = iStep == -1;
        }
        #endregion
    }
}
