/*
 * Four button handlers convert every path in srcMboxFiles to another format by calling
 * ReadFolderStructure once per file, with ConvertCallMethod DOC, MSG, EML or PDF. Each handler
 * builds an output folder under txtDestinationPath, creates it, converts the file into it, then
 * shows a summary, adds lines to the report file, shows a demo note when blDemo is set, and opens
 * Start.htm and the output folder. They share the form's fields: srcMboxFiles, strSourceDirectory,
 * blAddFolders, blDemo, blRegister, strInstallationPath and the flag
 * c92ca4476c0a49bf9d2f6127427875024, which every loop reads before each file. The DOC handler also
 * needs useOffice set up and InitWord called before the loop, with CloseWord after it. The
 * handlers differ mainly in how far a single file's failure reaches.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace QuadeRio
{
    public partial class frmMainControl : Form
    {           
        /// <summary>
        /// Converts each mailbox to DOC through a UseOffice instance. The first failure that stops
        /// the run early is a return code of 4 from InitWord. Every later per-file failure goes to
        /// the report file, and the loop moves on to the next mailbox.
        /// </summary>
        private void btn_Submit_Click()
        
        {
            try
            {
            // Sets the form field useOffice that InitWord and CloseWord use below; any exception
            // while creating it or reading the serial is swallowed and the run carries on.
            try
            {
                useOffice = new SautinSoft.UseOffice();
                useOffice.Serial = StringResource.Get(34407);
            }
            catch { }
            try
            {
                // InitWord runs once, before any file, and CloseWord once after the loop, so one
                // Word session spans every file; a return code other than 4, or an exception here,
                // lets the run continue.
                int intRcode = useOffice.InitWord();

                if (intRcode == 4)
                {
                    string strErrorMessage = StringResource.Get(34430);
                    DialogResult dlgErr = TopMostMessageBox.Show(strErrorMessage, strMessageBoxCaption);
                    return;
                }
            }
            catch { }
            int intFileLoopCounter = 0;
            // The counter goes up at the bottom of every pass, even after a caught exception, so
            // one bad file never repeats or stalls the loop.
            while (intFileLoopCounter < srcMboxFiles.Count) 
            {
                try
                {
                    // The flag is checked before each file, so once it is set the files not yet
                    // converted are skipped and the summary below takes its other text.
                    if (c92ca4476c0a49bf9d2f6127427875024) break;

                    string strDisplayFolderName = String.Empty; string strSubFolderName = String.Empty;

                    // With blAddFolders set, every file takes the last segment of
                    // strSourceDirectory as its folder name and has no subfolder; for example,
                    // source C:\in sends every file to <destination>\in.
                    if (blAddFolders)
                    {
                        int intBackSlashLocation = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (intBackSlashLocation != -1)
                            strDisplayFolderName = strSourceDirectory.ToString().Substring(intBackSlashLocation + 1);
                    }
                    else
                    {
                        int intBackSlashLocation1 = srcMboxFiles[intFileLoopCounter].ToString().LastIndexOf('\\');
                        if (intBackSlashLocation1 != -1)
                            strDisplayFolderName = srcMboxFiles[intFileLoopCounter].ToString().Substring(intBackSlashLocation1 + 1);
                        try
                        {
                            // Relative path of the file's parent under the source: source C:\in
                            // and file C:\in\a\b\box give "a\b\box", cut at the last backslash to
                            // "a\b"; a file directly under the source leaves no backslash and an
                            // empty subfolder.
                            strSubFolderName = srcMboxFiles[intFileLoopCounter].ToString().Substring(strSourceDirectory.Length + 1);
                            int intBackSlashLocation3 = strSubFolderName.LastIndexOf("\\");
                            // If the file path is shorter than the source directory plus one,
                            // Substring throws, the catch below swallows it and strSubFolderName
                            // stays empty.
                            if (intBackSlashLocation3 == -1) strSubFolderName = string.Empty; else strSubFolderName = strSubFolderName.Substring(0, intBackSlashLocation3);
                        }
                        catch
                        {
                        }
                    }
                    string strMkDirMBoxfileName = string.Empty;
                    // Directory.CreateDirectory makes any missing parents and does not fail when
                    // the folder exists; if it throws anyway, the path is still passed on to
                    // ReadFolderStructure.
                    try
                    {
                        if (strSubFolderName.Length > 0)
                        {
                            strMkDirMBoxfileName = txtDestinationPath.Text + "\\" + strSubFolderName + "\\" + strDisplayFolderName;
                            Directory.CreateDirectory(strMkDirMBoxfileName);
                        }
                        else
                        {
                            strMkDirMBoxfileName = txtDestinationPath.Text + "\\" + strDisplayFolderName;
                            DirectoryInfo diINew = Directory.CreateDirectory(strMkDirMBoxfileName);
                        }
                    }
                    catch
                    {
                    }

                    // Continuing the example, the file C:\in\a\b\box is converted into
                    // <destination>\a\b\box, a folder named after the file itself.
                    ReadFolderStructure(ConvertCallMethod.DOC, null, strMkDirMBoxfileName, srcMboxFiles[intFileLoopCounter].ToString(), "", null);                    
                    
                }
                catch (Exception ex)
                {
                    // Only exceptions that escape the inner try blocks reach here, mainly those
                    // from ReadFolderStructure; the line pairs the file path with the exception
                    // message.
                    WriteToReportFile(srcMboxFiles[intFileLoopCounter] + ": " + ex.Message);
                }
                intFileLoopCounter++;
            }
            try
            { 
                // CloseWord runs once after all files, or after the flag stops the loop; an
                // exception from it does not stop the summary.
                useOffice.CloseWord(); 
            }
            catch { }
            string strMessageBoxDisplayCaption = string.Empty;
            // The summary opens with one of two strings depending on the flag, then adds a fixed
            // string and the trimmed destination path.
            if (c92ca4476c0a49bf9d2f6127427875024) 
                strMessageBoxDisplayCaption = StringResource.Get(5817);
            else 
                strMessageBoxDisplayCaption = StringResource.Get(5856);

            strMessageBoxDisplayCaption += StringResource.Get(5925) + txtDestinationPath.Text.Trim();
            // Two report lines close the run: the destination path, then a line chosen by the same
            // flag; a failing write is ignored so the message boxes still appear.
            try
            {
                string appName = StringResource.Get(5992) + txtDestinationPath.Text.Trim();
                WriteToReportFile(appName);
                if (c92ca4476c0a49bf9d2f6127427875024)
                    WriteToReportFile(StringResource.Get(6031));
                else
                    WriteToReportFile(StringResource.Get(6086));
            }
            catch { }
            // The destination is read before ClearAllFields, so the folder opened at the end is
            // the one this run wrote to, whatever ClearAllFields resets.
            string strPSTFileName = txtDestinationPath.Text;
            ClearAllFields();
            DialogResult drOut = TopMostMessageBox.Show(strMessageBoxDisplayCaption, strMessageBoxCaption);

            //If the user is in DEMO MODE then display note
            if (blDemo)
            {
                // The trial note text depends on blRegister.
                if (blRegister)
                    strMessageBoxDisplayCaption = StringResource.Get(6171);
                else
                    strMessageBoxDisplayCaption = StringResource.Get(6383);

                DialogResult drOut1 = TopMostMessageBox.Show(strMessageBoxDisplayCaption, strMessageBoxCaption);
            }
            // Start.htm in the installation folder and then the output folder are each opened
            // through the program named by string 6622, and only if they exist.
            string strStartApp = strInstallationPath + "\\Start.htm";
            if (File.Exists(strStartApp))
            {
                System.Diagnostics.Process.Start(StringResource.Get(6622), strStartApp);
            }
            if (Directory.Exists(strPSTFileName))
            {
                System.Diagnostics.Process.Start(StringResource.Get(6622), strPSTFileName);
            }
            }
            catch (Exception ex)
            {
                // Any exception not caught per file ends the handler here and skips the rest of
                // the summary steps.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// MSG variant of the same flow, with no per-file try block: an exception from folder
        /// creation or ReadFolderStructure for one file ends the whole loop and goes to the message
        /// box at the end, so later files are not converted and no summary or report lines are
        /// written.
        /// </summary>
        private void btn_Submit_Folder_Click()
        {
            try
            {
            int intFileLoopCounter = 0;
            while (intFileLoopCounter < srcMboxFiles.Count) //Main Loop
            { //Get name of folder
                // Same stop check as the other handlers, run before each file's folder is worked
                // out.
                if (c92ca4476c0a49bf9d2f6127427875024) break;
                string strDisplayFolderName = String.Empty; string strSubFolderName = String.Empty;
                
                if (blAddFolders)
                {
                    int intBackSlashLocation = strSourceDirectory.ToString().LastIndexOf('\\');
                    if (intBackSlashLocation != -1)
                        strDisplayFolderName = strSourceDirectory.ToString().Substring(intBackSlashLocation + 1);
                }
                else
                {
                    int intBackSlashLocation = srcMboxFiles[intFileLoopCounter].ToString().LastIndexOf('\\');
                    if (intBackSlashLocation != -1)
                        strDisplayFolderName = srcMboxFiles[intFileLoopCounter].ToString().Substring(intBackSlashLocation + 1);
                    try
                    {
                        // Same relative-folder rule as the DOC handler: C:\in\a\b\box under C:\in
                        // gives subfolder "a\b"; a too-short path throws inside the try and leaves
                        // the subfolder empty.
                        strSubFolderName = srcMboxFiles[intFileLoopCounter].ToString().Substring(strSourceDirectory.Length + 1);
                        intBackSlashLocation = strSubFolderName.LastIndexOf("\\");
                        if (intBackSlashLocation == -1) strSubFolderName = string.Empty; else strSubFolderName = strSubFolderName.Substring(0, intBackSlashLocation);
                    }
                    catch
                    {
                    }
                }

                string strEmlFolderName = String.Empty;
                // Unlike the DOC and PDF handlers, folder creation here has no local catch, so a
                // failure ends the run.
                if (strSubFolderName.Length > 0)
                {
                    strEmlFolderName = txtDestinationPath.Text + "\\" + strSubFolderName + "\\" + strDisplayFolderName;
                    DirectoryInfo diENew = Directory.CreateDirectory(strEmlFolderName);
                }
                else
                {
                    strEmlFolderName = txtDestinationPath.Text + "\\" + strDisplayFolderName;
                    Directory.CreateDirectory(strEmlFolderName);
                }
                ReadFolderStructure(ConvertCallMethod.MSG, null, strEmlFolderName, srcMboxFiles[intFileLoopCounter].ToString(), "", null);                                    
                intFileLoopCounter++;
            }
            string strMessageBoxDisplayCaption = String.Empty;
            if (c92ca4476c0a49bf9d2f6127427875024)
                strMessageBoxDisplayCaption = StringResource.Get(5817);
            else
                strMessageBoxDisplayCaption = StringResource.Get(5856);

            strMessageBoxDisplayCaption += StringResource.Get(5925) + txtDestinationPath.Text.Trim();
            try
            {
                string appName = StringResource.Get(5992) + txtDestinationPath.Text.Trim();
                WriteToReportFile(appName);
                if (c92ca4476c0a49bf9d2f6127427875024)
                    WriteToReportFile(StringResource.Get(6031));
                else
                    WriteToReportFile(StringResource.Get(6086));
            }
            catch { }
            // The destination is kept before ClearAllFields so the Directory.Exists check below
            // can still open the output folder.
            string strPSTFileName = txtDestinationPath.Text; ClearAllFields();

            DialogResult drOut = TopMostMessageBox.Show(strMessageBoxDisplayCaption, strMessageBoxCaption);

            //If the user is in DEMO MODE then display note
            if (blDemo)
            {
                if (blRegister)
                    strMessageBoxDisplayCaption = StringResource.Get(6171);
                else
                    strMessageBoxDisplayCaption = StringResource.Get(6383);

                DialogResult drOut1 = TopMostMessageBox.Show(strMessageBoxDisplayCaption, strMessageBoxCaption);
            }
            string strStartApp = strInstallationPath + "\\Start.htm";
            if (File.Exists(strStartApp))
            {
                System.Diagnostics.Process.Start(StringResource.Get(6622), strStartApp);
            }
            if (Directory.Exists(strPSTFileName))
                System.Diagnostics.Process.Start(StringResource.Get(6622), strPSTFileName);
            }

            catch (Exception ex)
            {
                DialogResult dr = MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// EML variant: the output folder is &lt;destination&gt;\&lt;name&gt; followed by string
        /// 22193, with no subfolder kept; any exception for one file is swallowed with no report
        /// entry and the loop moves on; and no report lines are written at the end.
        /// </summary>
        private void btn_EML_Submit_Click()
        {
            try

            {
            int intFileLoopCounter = 0;
            while (intFileLoopCounter < srcMboxFiles.Count) //Main Loop
            { //Get name of folder
                try
                {
                if (c92ca4476c0a49bf9d2f6127427875024)break;

                string strDisplayFolderName = String.Empty; string DirName = String.Empty;

                if (blAddFolders)
                {
                    int intBackSlashLocation = strSourceDirectory.ToString().LastIndexOf('\\');
                    if (intBackSlashLocation != -1)
                    {
                        strDisplayFolderName = strSourceDirectory.ToString().Substring(intBackSlashLocation + 1);
                        // With blAddFolders set, every file shares one folder named from the
                        // source directory, so after the first file creates it, later files skip
                        // the block below and reuse it.
                        DirName = txtDestinationPath.Text + "\\" + strDisplayFolderName + StringResource.Get(22193);
                        if (!Directory.Exists(DirName))
                        {
                            Directory.CreateDirectory(DirName);
                            strCompanionFilePath = txtDestinationPath.Text + "\\" + strDisplayFolderName;
                            // A zero-length file named <destination>\<name> is made beside the new
                            // folder, and strCompanionFilePath keeps its path; Dispose releases
                            // the handle that File.Create returns, and both steps run only when
                            // the folder is newly made.
                            File.Create(strCompanionFilePath).Dispose();
                        }
                    }
                }
                else
                {
                    int intBackSlashLocation = srcMboxFiles[intFileLoopCounter].ToString().LastIndexOf('\\');
                    if (intBackSlashLocation != -1)
                    {
                        strDisplayFolderName = srcMboxFiles[intFileLoopCounter].ToString().Substring(intBackSlashLocation + 1);
                        // Each file gets its own folder from its file name; if the path has no
                        // backslash, DirName stays empty and that empty string is passed on as the
                        // target.
                        DirName = txtDestinationPath.Text + "\\" + strDisplayFolderName + StringResource.Get(22193);
                        if (!Directory.Exists(DirName))
                        {
                            DirectoryInfo diNew = Directory.CreateDirectory(DirName);
                            strCompanionFilePath = txtDestinationPath.Text + "\\" + strDisplayFolderName;
                            File.Create(strCompanionFilePath).Dispose();
                        }
                    }

                }
                // Exceptions from this call or from the folder and file creation above reach the
                // empty catch, so a failing file leaves no trace.
                ReadFolderStructure(ConvertCallMethod.EML, null, DirName, srcMboxFiles[intFileLoopCounter].ToString(), "", null);
                }
                catch
                {
                }

                intFileLoopCounter++;
            }
            string strMessageBoxDisplayCaption = String.Empty;
            if (c92ca4476c0a49bf9d2f6127427875024)
                strMessageBoxDisplayCaption = StringResource.Get(5817);
            else
                strMessageBoxDisplayCaption = StringResource.Get(5856);

            // String 34549 goes between the status text and the destination, in place of the 5925
            // the other handlers use.
            strMessageBoxDisplayCaption += StringResource.Get(34549) + txtDestinationPath.Text.Trim();
            // The destination is captured before ClearAllFields so the output folder can still be
            // opened afterwards.
            string strPSTFileName = txtDestinationPath.Text; ClearAllFields();

            DialogResult drOut = TopMostMessageBox.Show(strMessageBoxDisplayCaption, strMessageBoxCaption);

            //If the user is in DEMO MODE then display note
            if (blDemo)
            {
                // Only one trial note exists here, whatever the state of
                // blRegister.
                strMessageBoxDisplayCaption = StringResource.Get(34674);

                DialogResult drOut1 = TopMostMessageBox.Show(strMessageBoxDisplayCaption, strMessageBoxCaption);
            }
            string strStartApp = strInstallationPath + "\\Start.htm";
            if (File.Exists(strStartApp))
            {
                System.Diagnostics.Process.Start(StringResource.Get(6622), strStartApp);
            }
            if (Directory.Exists(strPSTFileName))
                System.Diagnostics.Process.Start(StringResource.Get(6622), strPSTFileName);
            }

            catch (Exception ex)
            {
                DialogResult dr = MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// PDF variant that follows the DOC handler's steps without a Word session: a for loop
        /// instead of a counter, and per-file exceptions swallowed silently rather than reported.
        /// </summary>
        private void btn_PDF_Submit_Click()
        {
            try
            {
            for (int intFileIndex = 0; intFileIndex < srcMboxFiles.Count; intFileIndex++) //Main Loop
            {
                try
                {
                    // This break sits inside the try but still leaves the for loop, which ends the
                    // conversion and goes on to the summary.
                    if (c92ca4476c0a49bf9d2f6127427875024) break;

                    string strFolderName = String.Empty; string strRelativeFolder = String.Empty;
                    string strCurrentFile = srcMboxFiles[intFileIndex].ToString();

                    if (blAddFolders)
                    {
                        int intSlashPos = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (intSlashPos != -1)
                            strFolderName = strSourceDirectory.ToString().Substring(intSlashPos + 1);
                    }
                    else
                    {
                        int intSlashPos = strCurrentFile.LastIndexOf('\\');
                        if (intSlashPos != -1)
                            strFolderName = strCurrentFile.Substring(intSlashPos + 1);
                        try
                        {
                            // For source C:\in and file C:\in\x\box this gives "x\box", cut to
                            // "x"; a file directly under the source gives no backslash and an
                            // empty folder.
                            strRelativeFolder = strCurrentFile.Substring(strSourceDirectory.Length + 1);
                            intSlashPos = strRelativeFolder.LastIndexOf("\\");
                            strRelativeFolder = (intSlashPos == -1) ? string.Empty : strRelativeFolder.Substring(0, intSlashPos);
                        }
                        catch
                        {
                        }
                    }

                    string strTargetFolder = String.Empty;
                    try
                    {
                        if (strRelativeFolder.Length > 0)
                            strTargetFolder = txtDestinationPath.Text + "\\" + strRelativeFolder + "\\" + strFolderName;
                        else
                            strTargetFolder = txtDestinationPath.Text + "\\" + strFolderName;
                        // A failure here is swallowed, and the computed path is still handed to
                        // ReadFolderStructure.
                        Directory.CreateDirectory(strTargetFolder);
                    }
                    catch
                    {
                    }

                    ReadFolderStructure(ConvertCallMethod.PDF, null, strTargetFolder, strCurrentFile, "", null);
                }
                catch
                {
                }
            }

            // Same two status strings as the DOC and MSG handlers, chosen by the flag, then the
            // fixed string and the trimmed destination.
            string strResultMessage = c92ca4476c0a49bf9d2f6127427875024 ? StringResource.Get(5817) : StringResource.Get(5856);
            strResultMessage += StringResource.Get(5925) + txtDestinationPath.Text.Trim();
            try
            {
                WriteToReportFile(StringResource.Get(5992) + txtDestinationPath.Text.Trim());
                // The report gets the destination line and then the flag-dependent closing line; a
                // failing write is ignored.
                WriteToReportFile(c92ca4476c0a49bf9d2f6127427875024 ? StringResource.Get(6031) : StringResource.Get(6086));
            }
            catch { }
            // Read before ClearAllFields so the folder check below uses this run's destination.
            string strOutputFolder = txtDestinationPath.Text;
            ClearAllFields();

            DialogResult drResult = TopMostMessageBox.Show(strResultMessage, strMessageBoxCaption);

            //If the user is in DEMO MODE then display note
            if (blDemo)
            {
                strResultMessage = blRegister ? StringResource.Get(6171) : StringResource.Get(6383);
                DialogResult drDemo = TopMostMessageBox.Show(strResultMessage, strMessageBoxCaption);
            }
            string strStartPage = strInstallationPath + "\\Start.htm";
            if (File.Exists(strStartPage))
                System.Diagnostics.Process.Start(StringResource.Get(6622), strStartPage);
            // The output folder is opened only if it exists; a missing Start.htm does not stop
            // this step.
            if (Directory.Exists(strOutputFolder))
                System.Diagnostics.Process.Start(StringResource.Get(6622), strOutputFolder);
            }
            catch (Exception ex)
            {
                // Catches exceptions outside the per-file try, such as those from the summary, the
                // message boxes or Process.Start.
                DialogResult dr = MessageBox.Show(ex.Message);
            }
        }
    }
}
