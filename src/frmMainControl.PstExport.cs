/*
 * Converts each source file listed in srcMboxFiles into PST storage through Aspose.Email, either
 * into one Unicode PST with one target folder per source or, when chkSeparateFiles is checked,
 * into a new PST per source next to the chosen destination. For each source a folder is picked and
 * handed to ReadFolderStructure; an exception for one source goes to the report file and the loop
 * moves on. The pst field holds the open store across iterations and is disposed before each new
 * separate file is created and after the loop. Afterwards the method writes report lines, clears
 * the form, shows messages and starts processes for an installation-path file and the destination
 * folder.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using System.Diagnostics;
namespace QuadeRio
{
	public partial class frmMainControl : System.Windows.Forms.Form
	{
		private void start()
		{
			try
			{
				// Resetting pst here means the disposal checks inside the loop and after it never
				// act on a store left from an earlier run.
				pst = null;
				if (!chkSeparateFiles.Checked)
				{
					pst = PersonalStorage.Create(txtDestinationPath.Text.Trim(), Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);

					pst.Store.ChangeDisplayName(saveFileDialogOutput.FileName);
				}

				for (int i1 = 0; i1 < srcMboxFiles.Count; i1++)
				{
					try
					{
						// Once c92ca4476c0a49bf9d2f6127427875024 is set, the remaining sources are
						// skipped, and the same flag later chooses the closing message and report
						// line.
						if (c92ca4476c0a49bf9d2f6127427875024)
							break;
						string strSourceFile = String.Empty;
						// Keeps the text after the last backslash; a path without one leaves
						// strSourceFile empty.
						int intPos = srcMboxFiles[i1].ToString().LastIndexOf('\\');
						if (intPos != -1)
						{
							strSourceFile = srcMboxFiles[i1].ToString().Substring(intPos + 1);
							// Drops the extension, e.g. "inbox.mbox" becomes "inbox".
							if (!blAddFolders)
								strSourceFile = Path.GetFileNameWithoutExtension(strSourceFile);
						}
						Aspose.Email.Storage.Pst.FolderInfo myFolder = null;
						if (chkSeparateFiles.Checked)
						{
							if (pst != null)
								pst.Dispose();

							// Drops the last four characters of the destination text, e.g.
							// "C:\out\mail.pst" gives "C:\out\mail". The source name is then
							// placed between the two appended fragments.
							string path = this.txtDestinationPath.Text.Substring(0, this.txtDestinationPath.Text.Length - 4);
							path = path + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5461) + strSourceFile + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5449);
							if (File.Exists(path))
							{
								// Each pass tries the source name with one numbered suffix, e.g.
								// name+piece+0, then name+piece+1. After 100 taken paths the last
								// one is used anyway.
								string strBaseFile = strSourceFile;
								for (int ik = 0; ik < 100; ik++)
								{
									path = this.txtDestinationPath.Text.Substring(0, this.txtDestinationPath.Text.Length - 4);
									strSourceFile = strBaseFile + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5461) + ik.ToString();
									path = path + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5461) + strSourceFile + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5449);

									if (File.Exists(path) == false)
									{
										break;
									}
								}
							}

							string strTempDestDatabaseFilename = saveFileDialogOutput.FileName + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5461) + strSourceFile;
							pst = PersonalStorage.Create(path.Trim(), Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
							pst.Store.ChangeDisplayName(strTempDestDatabaseFilename);
							myFolder = pst.RootFolder;
						}
						else
						{
							// With blAddFolders set, the source goes straight into the root. The
							// empty catch leaves myFolder null if reading RootFolder throws.
							if (blAddFolders)
							{
								try
								{
									myFolder = pst.RootFolder;
								}
								catch
								{
								}
							}
							else
							{
								try
								{
									myFolder = pst.RootFolder.AddSubFolder(strSourceFile);
								}
								catch
								{
									// If AddSubFolder throws, the loop index is appended and the
									// add is retried once. A second failure reaches the per-file
									// catch and is reported.
									strSourceFile = strSourceFile + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5461) + i1.ToString();
									myFolder = pst.RootFolder.AddSubFolder(strSourceFile);
								}
							}
						}
						// Any exception thrown while filling the folder is caught by the per-file
						// handler below, so later sources still run.
						ReadFolderStructure(0, myFolder, String.Empty, srcMboxFiles[i1].ToString(), String.Empty, null);
					}
					catch (Exception ex)
					{
						WriteToReportFile(srcMboxFiles[i1] + ": " + ex.Message);
					}
				}
				// Releases the last store, whichever mode created it.
				if (pst != null)
					pst.Dispose();

				string strTmp;
				if (c92ca4476c0a49bf9d2f6127427875024)
					strTmp = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5817);
				else
					strTmp = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5856);

				string strFile = txtDestinationPath.Text.Trim();
				if (chkSeparateFiles.Checked)
				{
					// In separate mode the reported location is the destination minus its last
					// four characters plus another fragment, since no single file was written
					// there.
					strFile = strFile.Substring(0, strFile.Length - 4);
					strFile = strFile + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(9862);
				}
				strTmp = strTmp + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5925) + strFile;

				string strFileToStart;
				// Report writes are wrapped so that a failure there cannot stop the messages and
				// processes that follow.
				try
				{
					strFileToStart = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5992) + strFile;
					WriteToReportFile(strFileToStart);
					if (c92ca4476c0a49bf9d2f6127427875024)
					{
						WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(6031));
					}
					else
					{
						WriteToReportFile(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(6086));
					}
				}
				catch
				{
				}

				string strDestination = String.Empty;
				// Yields the folder with its trailing backslash, e.g. "C:\out\mail.pst" gives
				// "C:\out\". Without a backslash it stays empty, and the directory check before
				// opening it fails.
				int intLength = txtDestinationPath.Text.LastIndexOf('\\');
				if (intLength != -1)
				{
					strDestination = txtDestinationPath.Text.Substring(0);
					strDestination = strDestination.Remove(intLength + 1);
				}

				// The form is cleared before the completion message appears.
				ClearAllFields();

				TopMostMessageBox.Show(strTmp, this.strMessageBoxCaption);
				if (blDemo)
				{
					if (blRegister)
						strTmp = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(6171);
					else
						strTmp = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(6383);

					DialogResult dret = TopMostMessageBox.Show(strTmp, this.strMessageBoxCaption);
				}

				string strPath = this.strInstallationPath + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(6593);
				if (File.Exists(strPath))
					Process.Start(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(6622), strPath);

				if (Directory.Exists(strDestination))
				{
					Process prc_explorer = Process.Start(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(6622), strDestination);
				}
			}
			catch (System.Exception eX)
			{
				// Exceptions outside the per-file handler, such as creating the single PST, show
				// their message and clear the form.
				DialogResult retsult = MessageBox.Show(eX.Message);
				ClearAllFields();
			}
		}
	}
}
