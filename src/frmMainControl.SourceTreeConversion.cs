/*
 * Five near-identical routines each walk the srcMboxFiles list, build a destination folder for
 * each entry under txtDestinationPath, and hand the entry to ReadFolderStructure with a different
 * first argument. They share form state: srcMboxFiles and strSourceDirectory must be filled before
 * a routine is called, and blAddFolders chooses how each destination folder is named. The flag
 * c92ca4476c0a49bf9d2f6127427875024 is checked before each entry and again after the loop, where
 * it decides between "terminated" and "complete" wording. After the loop each routine writes
 * report lines, calls ClearAllFields, shows the result and elapsed time, and then launches
 * iexplore.exe on a helper file and on the destination folder if they exist.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;


#region Imported Namespaces
using SautinSoft;
#endregion

namespace QuadeRio
{
    /// <summary>
    /// Summary description for frmMainControl.
    /// </summary>
    public partial class frmMainControl : System.Windows.Forms.Form
    {
		#region To Convert Eml File to PST
		/// <summary>
		/// Takes the EML entries in srcMboxFiles through ReadFolderStructure using
		/// ConvertCallMethod.EML, one destination folder per entry.
		/// </summary>
		private void StartConversionEML2PST()
			{
			// Start time for the "Total Time Taken" line, measured across the whole loop including
			// any skipped entries.
			DateTime dtStart = DateTime.Now;
			try
				{
				int i=0;
				string s = string.Empty;
				string s1=string.Empty;
				int index,index1;
				string msg,tmpPath,subFolder1;
				// The index is advanced outside the per-entry try block, so an entry that throws
				// anywhere in its processing is skipped and the loop still moves on.
				while(i<srcMboxFiles.Count)
					{
                    try
                    {
					// When this flag is set, the remaining entries are not processed, and the flag
					// is read again after the loop to choose the message and report wording.
					if(c92ca4476c0a49bf9d2f6127427875024)
						break;

					s=string.Empty;
					s1=string.Empty;

					// With blAddFolders set, every entry goes to one folder named after the last
					// segment of strSourceDirectory; for example, C:\Src gives s = "Src" and s1
					// stays empty, so the target is Dest\Src.
					if(blAddFolders==true)
						{
						index = strSourceDirectory.ToString().LastIndexOf('\\');
						if(index != -1)
							s =strSourceDirectory.ToString().Substring(index+1);
						}
					else
						{
						// Otherwise s is the entry's file name after its last backslash; for
						// example, C:\Src\A\B\x.eml gives s = "x.eml".
						index = srcMboxFiles[i].ToString().LastIndexOf('\\');
						if(index != -1)
							s =srcMboxFiles[i].ToString().Substring(index+1);

						
						try
							{
							// Strips the source directory and its separator, then keeps the part
							// up to the last backslash: C:\Src\A\B\x.eml becomes "A\B\x.eml", then
							// "A\B". A file directly in C:\Src leaves "x.eml" with no backslash,
							// so s1 is empty. A path shorter than the source directory makes
							// Substring throw; that is caught and s1 stays empty.
							s1 = srcMboxFiles[i].ToString().Substring(strSourceDirectory.Length+1);
							index1 = s1.LastIndexOf(@"\");
							if(index1 == -1)
								s1 = string.Empty;
							else
								s1 = s1.Substring(0,index1);
							}
                        catch
                        {
                        }
                        }


					tmpPath=string.Empty;
	                try
						{
						
						// With s1 = "A\B" and s = "x.eml", the target is Dest\A\B\x.eml, a folder
						// named after the file that mirrors the source subfolders. With empty s1
						// it is Dest\x.eml.
						if(s1.Length>0)
							{
							tmpPath = txtDestinationPath.Text + @"\" + s1 + @"\" + s;
							// Directory.CreateDirectory makes any missing parent folders and does
							// not fail if the folder already exists. Other failures are swallowed,
							// and tmpPath, already assigned, is still passed on below.
							System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(tmpPath);
							}
						else
							{
							tmpPath = txtDestinationPath.Text + @"\" + s;
							System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(tmpPath);
							}
						}
                    catch
                    {
                    }

					// ReadFolderStructure receives the prepared folder and the full source path.
					// Anything it throws is caught by the per-entry handler, so only this entry is
					// lost.
					ReadFolderStructure(ConvertCallMethod.EML, null, tmpPath, srcMboxFiles[i].ToString(),string.Empty,null);
                        }
                    catch
                    {
                    }
					i++;
					}
				
				// The flag is read after the loop, so it also reports "terminated" if it was set
				// while the last entry was being processed.
				if(c92ca4476c0a49bf9d2f6127427875024)
					msg = "Conversion of EML Files to PST is terminated...";
				else
					msg = "Conversion of EML Files to PST is complete...";

				// TimeSpan's hh shows only the hours component, so days are dropped. A run of 1 h
				// 2 min 3 s prints 01:02:03, and 25 hours prints 01:00:00.
				msg = msg + Environment.NewLine + @"Total Time Taken:  " + (DateTime.Now - dtStart).ToString(@"hh\:mm\:ss");


				try
					{
					// The first report line names the report using the untrimmed prefix and the
					// trimmed destination text, and a second line records the outcome. Report
					// failures are ignored so the result message is still shown.
					subFolder1 = @"Reports\EMLConversionReport_" + txtDestinationPath.Text.Trim();
					WriteToReportFile(subFolder1);
					if(c92ca4476c0a49bf9d2f6127427875024)
						WriteToReportFile("Conversion Terminated!!");
					else
						WriteToReportFile("Conversion Complete!!");
					}
                    catch
                    {
                    }

				// The destination is read before ClearAllFields runs, so the folder opened at the
				// end does not depend on the form's state after that call.
				tmpPath = txtDestinationPath.Text;
				ClearAllFields();
				DialogResult dr;
				dr = TopMostMessageBox.Show(msg,strMessageBoxCaption);
					
				
				// A second box is shown only when blDemo is set. If blRegister is false, its text
				// is empty, but the box is still displayed.
				if(blDemo)
					{
					if(blRegister)
						msg = "This is a shareware program." +  Environment.NewLine + "For further information or if you have any questions about this product, please contact support@vendor.example";
					else
						msg="";

					
					dr=TopMostMessageBox.Show(msg,strMessageBoxCaption);
					}

				string subFolder ;


				// The helper is looked up in the installation folder and passed, quoted, as the
				// argument to iexplore.exe. Nothing happens if the file is missing.
				subFolder = this.strInstallationPath + "\\SyveTraHTMLHelper.exe";

				if(File.Exists(subFolder))
					{
					Process pd1;
					pd1 = System.Diagnostics.Process.Start(@"iexplore.exe", "\"" + subFolder + "\"");
					}

				
				// The destination folder is opened with iexplore.exe only if it exists. A folder
				// path containing spaces stays one argument because it is wrapped in quotes.
				if(Directory.Exists(tmpPath)==true)
					{

					Process pd;
					pd = System.Diagnostics.Process.Start("iexplore.exe", "\"" + tmpPath + "\"");
					}
                    
                }                                                                                                                                                                      
            catch (System.Exception ex)
                {
                // Errors not caught inside the loop, for example from ClearAllFields or
                // Process.Start, end the routine here with only the exception text shown. The
                // timing and report steps that follow the failure are skipped.
                DialogResult dr1;
				dr1=System.Windows.Forms.MessageBox.Show(ex.Message);
				}
			}
		#endregion To Convert Eml File to PST

		#region To Convert MSG File to PST
		/// <summary>
		/// Same flow as the EML conversion; only the first argument to ReadFolderStructure differs.
		/// The notice and report name MSG files.
		/// </summary>
		private void StartConversionMSG2PST()
			{
			// Timing, the per-entry folder layout and the error handling follow the EML routine
			// exactly.
			DateTime dtStart = DateTime.Now;
			try
				{
				int i=0;
				string s = string.Empty;
				string s1 = string.Empty;
				int index,index1;

				string msg,tmpPath,subFolder1;
				while(i<srcMboxFiles.Count)
					{
                    try
                    {
					if(c92ca4476c0a49bf9d2f6127427875024)
						break;


					s=string.Empty;
					s1=string.Empty;
					if(blAddFolders==true)
						{
						index = strSourceDirectory.ToString().LastIndexOf('\\');
						if(index != -1)
							s =strSourceDirectory.ToString().Substring(index+1);
						}
					else
						{
						index = srcMboxFiles[i].ToString().LastIndexOf('\\');
						if(index != -1)
							s =srcMboxFiles[i].ToString().Substring(index+1);

						
						try
							{
							// Same stripping as the EML routine; a shorter path throws into the
							// empty catch and leaves s1 empty.
							s1 = srcMboxFiles[i].ToString().Substring(strSourceDirectory.Length+1);
							index1 = s1.LastIndexOf(@"\");
							if(index1 == -1)
								s1 = string.Empty;
							else
								s1 = s1.Substring(0,index1);
							}
                        catch
                        {
                        }
							
						}

					tmpPath=string.Empty;
                    try
                    {
					
						if(s1.Length>0)
							{
							tmpPath = txtDestinationPath.Text + @"\" + s1 + @"\" + s;
							System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(tmpPath);
							}
						else
							{
							tmpPath = txtDestinationPath.Text + @"\" + s;
							System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(tmpPath);
							}
						}
                    catch
                    {
                    }
					// The per-entry handler swallows anything thrown here, so one unreadable MSG
					// entry does not stop the batch.
					ReadFolderStructure(ConvertCallMethod.MSG, null, tmpPath, srcMboxFiles[i].ToString(),string.Empty,null);
                        }
                    catch
                    {
                    }
					i++;
					}
				
				if(c92ca4476c0a49bf9d2f6127427875024)
					msg = "Conversion of MSG Files to PST is terminated...";
				else
					msg = "Conversion of MSG Files to PST is complete...";

				msg = msg + Environment.NewLine + @"Total Time Taken:  " + (DateTime.Now - dtStart).ToString(@"hh\:mm\:ss");

				try
					{
					subFolder1 = @"Reports\MSGConversionReport_" + txtDestinationPath.Text.Trim();
					WriteToReportFile(subFolder1);

					if(c92ca4476c0a49bf9d2f6127427875024)
						WriteToReportFile("Conversion Terminated!!");
					else
						WriteToReportFile("Conversion Complete!!");
					}
                    catch
                    {
                    }

				// Captured before ClearAllFields, for the same reason as in the EML routine.
				tmpPath = txtDestinationPath.Text;
				ClearAllFields();
				DialogResult dr;
				dr = TopMostMessageBox.Show(msg,strMessageBoxCaption);
					
				
				if(blDemo)
					{
					if(blRegister)
						msg = "This is a shareware program." +  Environment.NewLine + "For further information or if you have any questions about this product, please contact support@vendor.example";
					else
						msg="";

					
					dr=TopMostMessageBox.Show(msg,strMessageBoxCaption);
					}

				string subFolder ;

				subFolder = this.strInstallationPath + "\\SyveTraHTMLHelper.exe";

				// The helper and destination are opened without keeping the Process handles.
				if(File.Exists(subFolder))
					System.Diagnostics.Process.Start(@"iexplore.exe", "\"" + subFolder + "\"");

				
				if(Directory.Exists(tmpPath)==true)
					{					
					System.Diagnostics.Process.Start("iexplore.exe", "\"" + tmpPath + "\"");
					}

                }
            catch (System.Exception ex)
                {
                DialogResult dr1;
				dr1=System.Windows.Forms.MessageBox.Show(ex.Message);
				}
			}
		#endregion To Convert MSG File to PST

		#region To Convert Notes File to PST
		/// <summary>
		/// Handles NSF sources with the same loop, report and launch steps as the EML routine. Only
		/// the first argument to ReadFolderStructure and the message texts differ.
		/// </summary>
		private void StartConversionNSF2PST()
			{
			DateTime dtStart = DateTime.Now;
			try
				{

				int i=0;
				string s = string.Empty;
				string s1 = string.Empty;
				int index,index1;

				string msg,tmpPath,subFolder1;
				while(i<srcMboxFiles.Count)
					{
                    try
                    {
					if(c92ca4476c0a49bf9d2f6127427875024)
						break;


					s=string.Empty;
					s1=string.Empty;
					if(blAddFolders==true)
						{
						index = strSourceDirectory.ToString().LastIndexOf('\\');
						if(index != -1)
							s =strSourceDirectory.ToString().Substring(index+1);
						}
					else
						{
						index = srcMboxFiles[i].ToString().LastIndexOf('\\');
						if(index != -1)
							s =srcMboxFiles[i].ToString().Substring(index+1);

						
						try
							{
							// For an entry outside strSourceDirectory, this either throws into the
							// empty catch or yields a meaningless relative part, which then
							// becomes the folder path.
							s1 = srcMboxFiles[i].ToString().Substring(strSourceDirectory.Length+1);
							index1 = s1.LastIndexOf(@"\");
							if(index1 == -1)
								s1 = string.Empty;
							else
								s1 = s1.Substring(0,index1);
							}
                        catch
                        {
                        }
							
						}

					tmpPath=string.Empty;
                    try
                    {
					
						if(s1.Length>0)
							{
							tmpPath = txtDestinationPath.Text + @"\" + s1 + @"\" + s;
							System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(tmpPath);
							}
						else
							{
							tmpPath = txtDestinationPath.Text + @"\" + s;
							System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(tmpPath);
							}
						}
                    catch
                    {
                    }
					// Passes the integer 5 as the first argument, where the EML and MSG routines
					// pass a ConvertCallMethod member.
					ReadFolderStructure(5,null, tmpPath, srcMboxFiles[i].ToString(),string.Empty,null);
                        }
                    catch
                    {
                    }
					i++;
					}
				
				if(c92ca4476c0a49bf9d2f6127427875024)
					msg = "Conversion of NSF Files to PST is terminated...";
				else
					msg = "Conversion of NSF Files to PST is complete...";

				msg = msg + Environment.NewLine + @"Total Time Taken:  " + (DateTime.Now - dtStart).ToString(@"hh\:mm\:ss");

				try
					{
					// The report name uses the NSF prefix, followed by the status line chosen by
					// the flag.
					subFolder1 = @"Reports\NSFConversionReport_" + txtDestinationPath.Text.Trim();
					WriteToReportFile(subFolder1);
					if(c92ca4476c0a49bf9d2f6127427875024)
						WriteToReportFile("Conversion Terminated!!");
					else
						WriteToReportFile("Conversion Complete!!");
					}
                    catch
                    {
                    }

				tmpPath = txtDestinationPath.Text;
				ClearAllFields();
				DialogResult dr;
				dr = TopMostMessageBox.Show(msg,strMessageBoxCaption);
					
				
				if(blDemo)
					{

					if(blRegister)
						msg = "This is a shareware program." +  Environment.NewLine + "For further information or if you have any questions about this product, please contact support@vendor.example";
					else
						msg="";

					
					dr=TopMostMessageBox.Show(msg,strMessageBoxCaption);
					}

				string subFolder ;


				subFolder = this.strInstallationPath + "\\SyveTraHTMLHelper.exe";

				if(File.Exists(subFolder))
					{
					System.Diagnostics.Process pd1;
					pd1 = System.Diagnostics.Process.Start(@"iexplore.exe", "\"" + subFolder + "\"");
					}

				
				// Runs after any message boxes have been closed, because TopMostMessageBox.Show is
				// called first and its result is awaited.
				if(Directory.Exists(tmpPath)==true)
					{
					System.Diagnostics.Process pd;
					pd = System.Diagnostics.Process.Start("iexplore.exe", "\"" + tmpPath + "\"");

                    }}
            catch (System.Exception ex)
                {
                DialogResult dr1;
				dr1=System.Windows.Forms.MessageBox.Show(ex.Message);
				}
			}
		#endregion To Convert Notes File to PST

		#region To Convert DOC File to PST
		/// <summary>
		/// Handles DOC sources. It differs from the other routines by creating a UseOffice instance
		/// and calling InitWord before the loop, and CloseWord after it.
		/// </summary>
		private void StartConversionDOC2PST()
			{
			DateTime dtStart = DateTime.Now;
			try
				{

				int i=0;
				string s=string.Empty;
				string s1=string.Empty;
				int  index,index1;
				string msg,tmpPath,subFolder1;

				try
					{
					// useOffice is a form field. If construction throws, the failure is swallowed,
					// and the InitWord call below then fails inside its own empty catch, so the
					// loop still runs.
					useOffice = new UseOffice();
					useOffice.Serial = @"YOUR-USEOFFICE-SERIAL";
					}
                catch
                {
                }

				try
					{
					// Only error code 4 is acted on. It shows a notice and returns before any
					// entry is processed, so no report, ClearAllFields or launch happens. Any
					// other code lets the loop proceed.
					int errorCode = useOffice.InitWord();
					switch (errorCode) 
						{
						case 4:
							string Message ="Microsoft Word not found on your computer!" + Environment.NewLine + "This application requires Microsoft Word to be installed on your computer." + Environment.NewLine + "Please install MS-Word to use this application.";
							DialogResult dr3;
							dr3 = TopMostMessageBox.Show(Message,strMessageBoxCaption);
							return;
						}
					}
				catch
				{
				}

				
				// Same per-entry folder building as the EML routine, with the same example paths.
				while(i<srcMboxFiles.Count)
					{
                    try
                    {
                        if (c92ca4476c0a49bf9d2f6127427875024)
                            break;


                        s = string.Empty;
                        s1 = string.Empty;
                        if (blAddFolders == true)
                        {
                            index = strSourceDirectory.ToString().LastIndexOf('\\');
                            if (index != -1)
                                s = strSourceDirectory.ToString().Substring(index + 1);
                        }
                        else
                        {
                            index = srcMboxFiles[i].ToString().LastIndexOf('\\');
                            if (index != -1)
                                s = srcMboxFiles[i].ToString().Substring(index + 1);


                            try
                            {
                                s1 = srcMboxFiles[i].ToString().Substring(strSourceDirectory.Length + 1);
                                index1 = s1.LastIndexOf(@"\");
                                if (index1 == -1)
                                    s1 = string.Empty;
                                else
                                    s1 = s1.Substring(0, index1);
                            }
                            catch
                            {
                            }

                        }

                        tmpPath = string.Empty;
                        try
                        {

                            if (s1.Length > 0)
                            {
                                tmpPath = txtDestinationPath.Text + @"\" + s1 + @"\" + s;
                                System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(tmpPath);
                            }
                            else
                            {
                                tmpPath = txtDestinationPath.Text + @"\" + s;
                                System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(tmpPath);
                            }
                        }
                        catch
                        {
                        }
                        // Each DOC entry goes through ReadFolderStructure while the InitWord
                        // session opened above is still active.
                        ReadFolderStructure(ConvertCallMethod.DOC, null, tmpPath, srcMboxFiles[i].ToString(), string.Empty, null);
                    }
                    catch
                    {
                    }
                    i++;
					}
				try
					{
					// Runs after the loop ends normally or via the flag, but not when the routine
					// returned early on error code 4. Its failures are ignored.
					useOffice.CloseWord();
					}
                catch
                {
                }

				if(c92ca4476c0a49bf9d2f6127427875024)
					msg = "Conversion of DOC Files to PST is terminated...";
				else
					msg = "Conversion of DOC Files to PST is complete...";

				// Elapsed time here includes the InitWord start-up and CloseWord shutdown, not
				// just the loop.
				msg = msg + Environment.NewLine + @"Total Time Taken:  " + (DateTime.Now - dtStart).ToString(@"hh\:mm\:ss");
				
				try
					{
					subFolder1 = @"Reports\DOCConversionReport_" + txtDestinationPath.Text.Trim();
					WriteToReportFile(subFolder1);

					if(c92ca4476c0a49bf9d2f6127427875024)
						WriteToReportFile("Conversion Terminated!!");
					else
						WriteToReportFile("Conversion Complete!!");
					}
                    catch
                    {
                    }

				tmpPath = txtDestinationPath.Text;
				ClearAllFields();
				DialogResult dr;
				dr = TopMostMessageBox.Show(msg,strMessageBoxCaption);
					
				
				// Same demo notice logic as the other routines: an empty box appears when
				// blRegister is false.
				if(blDemo)
					{
					if(blRegister)
						msg = "This is a shareware program." +  Environment.NewLine + "For further information or if you have any questions about this product, please contact support@vendor.example";
					else
						msg="";

					
					dr=TopMostMessageBox.Show(msg,strMessageBoxCaption);
					}



				string subFolder;

				subFolder = this.strInstallationPath + "\\SyveTraHTMLHelper.exe";

				if(File.Exists(subFolder))
					{
					Process pd1;
					pd1 = System.Diagnostics.Process.Start(@"iexplore.exe", "\"" + subFolder + "\"");
					}

				
				if(Directory.Exists(tmpPath)==true)
					{
					Process pd;
					pd = System.Diagnostics.Process.Start("iexplore.exe", "\"" + tmpPath + "\"");

				}
				}
            catch (System.Exception ex)
                {
                DialogResult dr1;
				dr1=System.Windows.Forms.MessageBox.Show(ex.Message);
				}
			}
		#endregion To Convert DOC File to PST

		#region To Convert XPS File to PST
		/// <summary>
		/// Handles XPS sources with the loop, report and launch steps of the EML routine. It
		/// differs only in the first argument passed to ReadFolderStructure.
		/// </summary>
		private void StartConversionXPS2PST()
			{
			DateTime dtStart = DateTime.Now;
			try
				{
				int i = 0;
				string s=string.Empty;
				string s1=string.Empty;
				int  index,index1;
				string msg, tmpPath, subFolder1;

				while(i<srcMboxFiles.Count)
					{
                    try
                    {
                        if (c92ca4476c0a49bf9d2f6127427875024)
                            break;

                        s = string.Empty;
                        s1 = string.Empty;
                        if (blAddFolders == true)
                        {
                            index = strSourceDirectory.ToString().LastIndexOf('\\');
                            if (index != -1)
                                s = strSourceDirectory.ToString().Substring(index + 1);
                        }
                        else
                        {
                            index = srcMboxFiles[i].ToString().LastIndexOf('\\');
                            if (index != -1)
                                s = srcMboxFiles[i].ToString().Substring(index + 1);

                            try
                            {
								// Stripping strSourceDirectory.Length + 1 characters assumes the
								// entry starts with the source directory followed by one
								// separator. Otherwise the catch leaves s1 empty.
								s1 = srcMboxFiles[i].ToString().Substring(strSourceDirectory.Length + 1);
                                index1 = s1.LastIndexOf(@"\");
                                if (index1 == -1)
                                    s1 = string.Empty;
                                else
                                    s1 = s1.Substring(0, index1);
                            }
                            catch
                            {
                            }
                        }

                        tmpPath = string.Empty;
                        try
                        {

                            if (s1.Length > 0)
                            {
                                tmpPath = txtDestinationPath.Text + @"\" + s1 + @"\" + s;
                                System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(tmpPath);
                            }
                            else
                            {
                                tmpPath = txtDestinationPath.Text + @"\" + s;
                                System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(tmpPath);
                            }
                        }
                        catch
                        {
                        }

                        // Passes the integer 6 as the first argument; the rest of the call matches
                        // the other routines.
                        ReadFolderStructure(6, null, tmpPath, srcMboxFiles[i].ToString(), string.Empty, null);
                    }
                    catch
                    {
                    }
                    i++;
					}

				if(c92ca4476c0a49bf9d2f6127427875024)
					msg = "Conversion of XPS Files to PST is terminated...";
				else
					msg = "Conversion of XPS Files to PST is complete...";

				msg = msg + Environment.NewLine + @"Total Time Taken:  " + (DateTime.Now - dtStart).ToString(@"hh\:mm\:ss");
				
				try
					{
					// The report is named with the XPS prefix plus the trimmed destination text.
					// The outcome line follows.
					subFolder1 = @"Reports\XPSConversionReport_" + txtDestinationPath.Text.Trim();
					WriteToReportFile(subFolder1);

					if(c92ca4476c0a49bf9d2f6127427875024)
						WriteToReportFile("Conversion Terminated!!");
					else
						WriteToReportFile("Conversion Complete!!");

					}
                    catch
                    {
                    }

				// The destination is captured before ClearAllFields, so the final Directory.Exists
				// check uses the path that was converted into.
				tmpPath = txtDestinationPath.Text;
				ClearAllFields();
				DialogResult dr;
				dr = TopMostMessageBox.Show(msg,strMessageBoxCaption);
					
				
				if(blDemo)
					{
					if(blRegister)
						msg = "This is a shareware program." +  Environment.NewLine + "For further information or if you have any questions about this product, please contact support@vendor.example";
					else
						msg="";

					
					dr=TopMostMessageBox.Show(msg,strMessageBoxCaption);
					}



				string subFolder;

				subFolder = this.strInstallationPath + "\\SyveTraHTMLHelper.exe";

				if(File.Exists(subFolder))
					{
					Process pd1;
					pd1 = System.Diagnostics.Process.Start(@"iexplore.exe", "\"" + subFolder + "\"");
					}

				
				// The folder is opened only if it exists, for example when the destination text
				// was valid and at least one CreateDirectory call succeeded or the folder was
				// already there.
				if(Directory.Exists(tmpPath)==true)
					{
					Process pd;
					pd = System.Diagnostics.Process.Start("iexplore.exe", "\"" + tmpPath + "\"");

					}
                    
                }
            catch (System.Exception ex)
                {
                // Any exception escaping the loop or the closing steps is reported with its
                // message text only, in a plain, non-topmost MessageBox.
                DialogResult dr1;
				dr1=System.Windows.Forms.MessageBox.Show(ex.Message);
				}
			}
		#endregion To Convert XPS File to PST
    }
}
