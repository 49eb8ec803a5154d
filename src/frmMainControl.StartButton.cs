/*
 * Handles the form's Start button, which either pauses an active run to ask a yes/no question or
 * validates the inputs and launches a new run. The first path applies when btnStart shows the
 * label that a launch sets. It suspends workerThread, records the answer in
 * c92ca4476c0a49bf9d2f6127427875024 and resumes the thread. The launch path checks that
 * srcMboxFiles is non-empty and that the filter text boxes are filled. It then writes a header to
 * the report through WriteToReportFile and stamps strMigrationTimeStamp. Finally it picks a worker
 * from the format number c78866c75315e40703da4114f768d2e97 and strFoundPath: backgroundWorker1 for
 * formats 16 to 23, otherwise a new Thread running one of the Start_* methods.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Security.Cryptography;
using Microsoft.Win32;
using Aspose.Email.Clients.Exchange.WebService;

using Domino;
using Aspose.Email.Clients;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mapi;
using Aspose.Email;


using QuadeRio.Properties;

using System.Diagnostics.Eventing.Reader;
using System.Diagnostics.Eventing;

using iTextSharp.text;
using iTextSharp.text.xml;

using DataTable = System.Data.DataTable;

//Lotus Notes API


using Microsoft.Identity.Client;
using System.Net.Http;
using System.Net.Http.Headers;

using SharpCompress.Common;
using SharpCompress.Readers;
using SharpCompress.Compressors.Deflate;
using SharpCompress.Compressors.BZip2;


namespace QuadeRio
{
    public partial class frmMainControl : System.Windows.Forms.Form
    {
        private void btnStart_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The button text is compared with the same lookup string (47596) that each launch
                // branch below assigns to btnStart.Text, so a click after a Thread-based launch
                // lands here instead of starting again.
                if (btnStart.Text == A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(47596))
                {
#pragma warning disable CS0618 // Type or member is obsolete
                    // The worker is frozen while the modal dialog waits, so it does not run on
                    // while the user decides. The matching Resume below lets it continue from the
                    // same point.
                    if (workerThread != null) workerThread.Suspend();
#pragma warning restore CS0618 // Type or member is obsolete

                    MessageBoxButtons btn = MessageBoxButtons.YesNo;
                    DialogResult result = MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(47605), strMessageBoxCaption, btn, MessageBoxIcon.Question);
                    // Only an explicit Yes sets the flag to true; No sets it back to false, so
                    // each pause overwrites the previous answer rather than accumulating it.
                    if (result == DialogResult.Yes)
                        c92ca4476c0a49bf9d2f6127427875024 = true;
                    else
                        c92ca4476c0a49bf9d2f6127427875024 = false;
#pragma warning disable CS0618 // Type or member is obsolete
                    if (workerThread != null) workerThread.Resume();
#pragma warning restore CS0618 // Type or member is obsolete
                }
                else
                {
                    // The progress bar's upper bound is set before the empty check, so an empty
                    // list still leaves Maximum at 0 even though the method returns.
                    progressBar2.Maximum = srcMboxFiles.Count;
                    // With no source files there is nothing to process. A warning is shown and the
                    // method returns before any report lines are written or any control is
                    // disabled.
                    if (srcMboxFiles.Count == 0)
                    {
                        MessageBoxButtons btn = MessageBoxButtons.OK;
                        DialogResult result = MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(47668), strMessageBoxCaption, btn, MessageBoxIcon.Warning);
                        return;
                    }

                    // The value is reset to a fixed lookup string on every launch. It is replaced
                    // below only when the filter and its modified-before option are both checked
                    // and that text box is non-empty.
                    strCopyModifiedBefore = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(39392);

                    // These checks apply only when ckbFilter is checked.
                    // Each checked option needs its text box to be non-empty. The first empty one
                    // shows a warning and returns before anything is installed or started.
                    if (ckbFilter.Checked)
                    {
                        // Only emptiness is tested here (Length == 0), so a box holding just
                        // spaces passes this check unchanged.
                        if (chkExpireModifiedAfter.Checked)
                        {
                            if (txtExpireModifiedAfter.Text.Length == 0)
                            {
                                MessageBoxButtons btn = MessageBoxButtons.OK;
                                DialogResult result = MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(47705), strMessageBoxCaption, btn, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        if (chkExchangeMailbox.Checked)
                        {
                            if (txtExchangeMailbox.Text.Length == 0)
                            {
                                MessageBoxButtons btn = MessageBoxButtons.OK;
                                DialogResult result = MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(47780), strMessageBoxCaption, btn, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        if (chkExpireOnDate.Checked)
                        {
                            if (txtExpireOnDate.Text.Length == 0)
                            {
                                MessageBoxButtons btn = MessageBoxButtons.OK;
                                DialogResult result = MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(47849), strMessageBoxCaption, btn, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        if (chkCopyAllItemsInAPeriod.Checked)
                        {
                            if (txtCopyAllItemsInAPeriod.Text.Length == 0)
                            {
                                MessageBoxButtons btn = MessageBoxButtons.OK;
                                DialogResult result = MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(47914), strMessageBoxCaption, btn, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        if (chkCopyAllItemsFromDate.Checked)
                        {
                            if (txtCopyAllItemsFromDate.Text.Length == 0)
                            {
                                MessageBoxButtons btn = MessageBoxButtons.OK;
                                DialogResult result = MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48005), strMessageBoxCaption, btn, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        if (chkCopyItemsModifiedBefore.Checked)
                        {
                            if (txtCopyItemsModifiedBefore.Text.Length == 0)
                            {
                                MessageBoxButtons btn = MessageBoxButtons.OK;
                                DialogResult result = MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48094), strMessageBoxCaption, btn, MessageBoxIcon.Warning);
                                return;
                            }
                            // The text is copied exactly as typed, without trimming or parsing,
                            // into the field that the default at the top of this block otherwise
                            // holds.
                            strCopyModifiedBefore = txtCopyItemsModifiedBefore.Text;
                        }
                    }
                    // Shown once validation has passed, whichever worker is chosen later.
                    lblMailCount.Visible = true;

                    // Everything in this block only writes report lines and sets the timestamp;
                    // the empty catch below means a failure here does not stop the run from being
                    // launched.
                    try
                    {
                        // The file is only tested for existence here. Its presence adds two blank
                        // lines to the report before the header.
                        string strAsposeLicenseLocation = strInstallationPath + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(6593);

                        if (File.Exists(strAsposeLicenseLocation))
                        {
                            WriteToReportFile("");
                            WriteToReportFile("");
                        }

                        // The same format string (5410) is used again for the default destination
                        // date below, so both texts share one layout. If this line throws,
                        // strMigrationTimeStamp keeps its previous value.
                        string strMigrationInstallationTime = DateTime.Now.ToString(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5410));

                        // Stored in a field so the Exchange branch (format 15) can build its
                        // companion file and folder names from the same instant written into the
                        // report.
                        strMigrationTimeStamp = strMigrationInstallationTime;

                        // The header line is a fixed prefix followed by the timestamp; it is
                        // written between two identical separator lines.
                        string strMigrationPath = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48187) + strMigrationInstallationTime;

                        WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48228));
                        WriteToReportFile(strMigrationPath);
                        WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48228));

                        if (chkReportOutputFormat.Checked)
                        {
                            if (c78866c75315e40703da4114f768d2e97 == 0)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48386));
                            else if (c78866c75315e40703da4114f768d2e97 == 1)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48421));
                            else if (c78866c75315e40703da4114f768d2e97 == 2)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48456));
                            else if (c78866c75315e40703da4114f768d2e97 == 3)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48491));
                            else if (c78866c75315e40703da4114f768d2e97 == 4)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48528));
                            else if (c78866c75315e40703da4114f768d2e97 == 5)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48565));
                            else if (c78866c75315e40703da4114f768d2e97 == 6)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48602));
                            else if (c78866c75315e40703da4114f768d2e97 == 7)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48637));
                            else if (c78866c75315e40703da4114f768d2e97 == 8)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48672));
                            else if (c78866c75315e40703da4114f768d2e97 == 9)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48707));
                            else if (c78866c75315e40703da4114f768d2e97 == 10)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48742));
                            else if (c78866c75315e40703da4114f768d2e97 == 11)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48805));
                            else if (c78866c75315e40703da4114f768d2e97 == 12)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48844));
                            else if (c78866c75315e40703da4114f768d2e97 == 13)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48879));
                            else if (c78866c75315e40703da4114f768d2e97 == 14)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48914));
                            else if (c78866c75315e40703da4114f768d2e97 == 15)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48949));
                            else if (c78866c75315e40703da4114f768d2e97 == 16)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49000));
                            else if (c78866c75315e40703da4114f768d2e97 == 17)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49049));
                            else if (c78866c75315e40703da4114f768d2e97 == 18)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49108));
                            else if (c78866c75315e40703da4114f768d2e97 == 19)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49147));
                            else if (c78866c75315e40703da4114f768d2e97 == 20)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49190));
                            else if (c78866c75315e40703da4114f768d2e97 == 21)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49241));
                            else if (c78866c75315e40703da4114f768d2e97 == 22)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49280));
                            else if (c78866c75315e40703da4114f768d2e97 == 23)
                                WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49329));

                        }
                        else if (chkWordOption.Checked)
                            WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49366));
                        else
                            WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(48844));
                    }
                    catch
                    {
                    }

                    // Formats 16 through 23 run on backgroundWorker1 rather than on workerThread.
                    // They skip the destination-path check that the other formats require.
                    if (c78866c75315e40703da4114f768d2e97 == 16 || c78866c75315e40703da4114f768d2e97 == 17 || c78866c75315e40703da4114f768d2e97 == 18 || c78866c75315e40703da4114f768d2e97 == 19 || c78866c75315e40703da4114f768d2e97 == 20 || c78866c75315e40703da4114f768d2e97 == 21 || c78866c75315e40703da4114f768d2e97 == 22 || c78866c75315e40703da4114f768d2e97 == 23)
                    {
                        // The other-accounts option is hidden only when user mapping is both
                        // checked and visible; in every other case it is shown.
                        if (chkMapUsers.Checked && chkMapUsers.Visible)
                        {
                            chkOtherAccounts.Visible = false;
                            lblOtherAccountsNote.Visible = false;
                        }
                        else
                        {
                            chkOtherAccounts.Visible = true;
                            lblOtherAccountsNote.Visible = true;
                        }
                        // Cleared on every launch in this branch, whatever its visibility, so a
                        // tick from an earlier run is not carried over.
                        chkOtherAccounts.Checked = false;

                        string strDefaultDate = string.Empty;
                        // Format 21 gets its default date from a different format string (49401).
                        // Every other format in this range uses the same pattern as the migration
                        // timestamp.
                        if (c78866c75315e40703da4114f768d2e97 == 21)
                        {
                            strDefaultDate = DateTime.Now.ToString(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49401));
                        }
                        else
                        {
                            //Default State to Today's Date
                            strDefaultDate = DateTime.Now.ToString(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5410));
                        }
                        // This overwrites whatever the user typed in
                        // txtDestinationPath with the default date on every start
                        // in this branch.
                        txtDestinationPath.Text = strDefaultDate;

                        // btnStart is disabled rather than relabelled here. A further click cannot
                        // reach the pause branch at the top while this worker runs.
                        chkReportOutputFormat.Enabled = false;
                        chkWordOption.Enabled = false;
                        chkPdfOption.Enabled = false;
                        btnStart.Enabled = false;

                        emailID.Enabled = false;
                        password.Enabled = false;

                        // Cleared before the worker starts, so a Client value left from an earlier
                        // click is not present when the background work begins.
                        Client = null;

                        //2019-12-02 Trim any leading and trailing spaces
                        try
                        {
                            // Trimming happens after the text boxes are disabled and before
                            // RunWorkerAsync. The trimmed values are therefore in place when the
                            // worker starts, and the user cannot edit them meanwhile.
                            emailID.Text = emailID.Text.Trim();
                            password.Text = password.Text.Trim();
                        }
                        catch
                        {
                        }

                        // BackgroundWorker.RunWorkerAsync throws InvalidOperationException if the
                        // worker is still busy. That exception reaches the outer catch and is
                        // shown in a message box.
                        backgroundWorker1.RunWorkerAsync();
                    }
                    else
                    {
                        // Trimming here means a path of only spaces is rejected. The untrimmed
                        // text is still what the branches below pass to Directory.Exists and
                        // CreateDirectory.
                        if (txtDestinationPath.Text.Trim() == string.Empty)
                        {
                            MessageBoxButtons btn = MessageBoxButtons.OK;
                            DialogResult result = MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49431), strMessageBoxCaption, btn, MessageBoxIcon.Warning);
                            return;
                        }
                        else
                        {
                            // Formats 11 and 12 tick one of these two checkboxes, and a change of
                            // format unticks both. While either is ticked, Start_Message runs.
                            if (chkWordOption.Checked || chkPdfOption.Checked)
                            {
                                // Directory.CreateDirectory also creates any missing parent
                                // folders, so a nested destination that does not yet exist is
                                // built in one call.
                                if (!Directory.Exists(txtDestinationPath.Text))
                                {
                                    DirectoryInfo di = Directory.CreateDirectory(txtDestinationPath.Text);
                                }
                                // The thread is created before its label and control changes and
                                // started only after them. The UI is therefore locked before
                                // Start_Message begins.
                                workerThread = new Thread(Start_Message);

                                if (workerThread != null)
                                {
                                    // Setting this label is what routes the next click to the
                                    // pause-and-ask branch at the top of the method.
                                    btnStart.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(47596);
                                    btnAbout.Enabled = false;
                                    btnDestPath.Enabled = false;
                                    chkReportOutputFormat.Enabled = false;
                                    chkWordOption.Enabled = false;
                                    chkPdfOption.Enabled = false;
                                    // This branch hides the sub-option combo and its label,
                                    // whereas the strFoundPath branch below disables the combo but
                                    // leaves it visible.
                                    cmbSubOption.Visible = false;
                                    lblSubOption.Visible = false;
                                    cmbSaveAs.Enabled = false;
                                }
                                workerThread.Start();
                            }
                            else if (strFoundPath == A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(45506))
                            {
                                // This branch is taken when strFoundPath equals lookup string
                                // 45506. Like the Word/PDF branch, it ensures the destination
                                // folder exists before picking a worker.
                                if (!Directory.Exists(txtDestinationPath.Text))
                                {
                                    DirectoryInfo di = Directory.CreateDirectory(txtDestinationPath.Text);
                                }

                                // Mapping in this chain: formats 2 and 3 run Start_Message, 1 runs
                                // Start_EMLMessage, and 4 runs Start_PSTMessage. Formats 5 and 6
                                // run Start_MSGMessage, 7 runs Start_NSFMessage, 8 runs
                                // Start_OutlookMessage and 9 runs Start_LotusNotesMessage.
                                if (c78866c75315e40703da4114f768d2e97 == 2 || c78866c75315e40703da4114f768d2e97 == 3) workerThread = new Thread(Start_Message);
                                else if (c78866c75315e40703da4114f768d2e97 == 1) workerThread = new Thread(Start_EMLMessage);
                                else if (c78866c75315e40703da4114f768d2e97 == 4) workerThread = new Thread(Start_PSTMessage);
                                else if (c78866c75315e40703da4114f768d2e97 == 5 || c78866c75315e40703da4114f768d2e97 == 6) workerThread = new Thread(Start_MSGMessage);
                                else if (c78866c75315e40703da4114f768d2e97 == 7) workerThread = new Thread(Start_NSFMessage);
                                else if (c78866c75315e40703da4114f768d2e97 == 8) workerThread = new Thread(Start_OutlookMessage);
                                else if (c78866c75315e40703da4114f768d2e97 == 9) workerThread = new Thread(Start_LotusNotesMessage);

                                // A second, independent chain covers formats 10, 13 and 15. For a
                                // value matched by neither chain, workerThread keeps whatever it
                                // held before this click, and the guard and Start below act on
                                // that value.
                                if (c78866c75315e40703da4114f768d2e97 == 10) workerThread = new Thread(Start_Message);
                                else if (c78866c75315e40703da4114f768d2e97 == 13) workerThread = new Thread(Start_AAMessage);
                                else if (c78866c75315e40703da4114f768d2e97 == 15)
                                {
                                    cmbSubOption.Visible = false;
                                    lblSubOption.Visible = false;

                                    // The shared timestamp ties the companion file and folder
                                    // names to the header already written in the report.
                                    string strCurDateTimeID = strMigrationTimeStamp;

                                    // The companion path is strCalendarNsfPath, two lookup strings
                                    // and the timestamp. For example, a timestamp T yields
                                    // path+s1+s2+T for the file and path+s1+s2+T+s3 for the folder
                                    // built next.
                                    strCompanionFilePath = strCalendarNsfPath + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5446) + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49412) + strCurDateTimeID;
                                    // File.Create returns an open FileStream; disposing it at once
                                    // leaves an empty file without holding a handle. Any existing
                                    // file of that name is truncated.
                                    File.Create(strCompanionFilePath).Dispose();

                                    // The folder name extends the file name with one more lookup
                                    // string (22193), so the file and the folder are created as
                                    // separate entries.
                                    strCompanionFilePath = strCalendarNsfPath + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5446) + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49412) + strCurDateTimeID + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(22193);
                                    DirectoryInfo di = Directory.CreateDirectory(strCompanionFilePath);
                                    // The destination box is replaced with the new folder so the
                                    // Exchange worker writes there instead of where the user
                                    // pointed.
                                    txtDestinationPath.Text = strCompanionFilePath;

                                    workerThread = new Thread(Start_EXCHANGE);
                                }

                                // Same lockdown as the Word/PDF branch. Here the sub-option combo
                                // is disabled rather than hidden, since format 15 has already
                                // hidden it above.
                                if (workerThread != null)
                                {
                                    btnStart.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(47596);
                                    btnAbout.Enabled = false;
                                    btnDestPath.Enabled = false;
                                    chkReportOutputFormat.Enabled = false;
                                    chkWordOption.Enabled = false;
                                    chkPdfOption.Enabled = false;
                                    cmbSubOption.Enabled = false;
                                    cmbSaveAs.Enabled = false;
                                }
                                workerThread.Start();
                            }
                            else if (strFoundPath == A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5397))
                            {
                                // The Domino branch (lookup 5397) starts Start_LotusDominoMessage
                                // for format 0 and Start_LotusDominoCSV for format 14. It creates
                                // no destination folder, unlike the branches above.
                                if (c78866c75315e40703da4114f768d2e97 == 0) workerThread = new Thread(Start_LotusDominoMessage); else if (c78866c75315e40703da4114f768d2e97 == 14) workerThread = new Thread(Start_LotusDominoCSV);

                                // Unlike the other launch branches, btnDestPath stays enabled
                                // here. The separate-files, use-folder and folder-path controls
                                // are disabled as well.
                                if (workerThread != null)
                                {
                                    btnStart.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(47596);
                                    btnAbout.Enabled = false;
                                    chkReportOutputFormat.Enabled = false;
                                    chkWordOption.Enabled = false;
                                    chkPdfOption.Enabled = false;
                                    cmbSubOption.Visible = false;
                                    lblSubOption.Visible = false;
                                    cmbSaveAs.Enabled = false;
                                    chkSeparateFiles.Enabled = false;
                                    chkUseFolder.Enabled = false;
                                    txtFolderPath.Enabled = false;
                                }
                                workerThread.Start();
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text is shown without the usual caption. Nothing is rolled
                // back, so controls already disabled or relabelled before the failure stay that
                // way.
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
