using System;
using System.Windows.Forms;
namespace QuadeRio
{
	partial class frmMainControl : Form
	{
		/// <summary>
		/// For each source file, this works out a destination folder name, gets or creates that
		/// folder, and then hands the file to ReadFolderStructure. When chkPST is checked, it first
		/// impersonates the destination user mapped to the file. An exception outside the inner
		/// catches ends the whole run at the first failing file.
		/// </summary>
		private void StartSimpleConversion()
		{
			// convert all mbox files into folders of the destination mailbox
			try
			{
				// This is the last mapped mailbox written to the log, so the log lines appear once
				// per change of user and not once per file.
				string strCurrentUser = "";

				// process all mbox files
				for (int intIndex = 0; intIndex < this.srcMboxFiles.Count; intIndex++)
				{
					try
					{
						// Abort is checked only between files, so the file in progress always
						// finishes.
						if (this.c92ca4476c0a49bf9d2f6127427875024 == true)
						{
							break;
						}

						string strDstFolder = "";
						string strSelectedFolder = "";

						// extract the destination folder for folder trees
						if (this.blAddFolders)
						{
							// get the last directory name in the tree and use this as the folder name
							int intPos = this.strSourceDirectory.ToString().LastIndexOf('\\');
							// In folder-tree mode every file gets the same folder name, the last
							// segment of the source directory, for example "C:\export\sales" gives
							// "sales". With no backslash the name stays empty.
							if (intPos != -1)
							{
								strDstFolder = this.strSourceDirectory.ToString().Substring(intPos + 1);
							}
						}
						else // extract the destination folder for file conversions
						{
							int intPos = this.srcMboxFiles[intIndex].ToString().LastIndexOf('\\');
							if (intPos != -1)
							{
								// extract the name without the path
								strDstFolder = this.srcMboxFiles[intIndex].ToString().Substring(intPos + 1);

								// remove the file extension
								this.strRawFileName = strDstFolder;
								// This drops the extension, for example "Sent.box" becomes "Sent".
								strDstFolder = System.IO.Path.GetFileNameWithoutExtension(strDstFolder);
							}

							// This keeps the part of the path relative to strSourceDirectory up to
							// the last occurrence of the extension constant. If the path is
							// shorter than the source directory, the error is swallowed and the
							// folder goes directly under the destination.
							try
							{
								// extract the primary folder for mbox structure folders, but exclude the rest of the destination name
								strSelectedFolder = this.srcMboxFiles[intIndex].ToString().Substring(this.strSourceDirectory.Length + 1);
								intPos = strSelectedFolder.LastIndexOf(Constants.fileExtensionMbox);
								if (intPos == -1) strSelectedFolder = string.Empty;
								else strSelectedFolder = strSelectedFolder.Substring(0, intPos);
							}
							catch
							{
							}
						}

						// store the name of the destination folder
						string strFldName = "";
						if (strSelectedFolder.Length > 0)
						{
							strFldName = this.txtDestinationPath.Text.ToString()
								+ Constants.standard_backslash
								+ strSelectedFolder
								+ Constants.standard_backslash
								+ strDstFolder;
						}
						else
						{
							strFldName = this.txtDestinationPath.Text.ToString() + Constants.standard_backslash + strDstFolder;
						}
						this.strCurrentDestinationFolder = strFldName;

						// import to root or subfolder
						if (this.chkPST.Checked == false)
						{
							// Without user mapping, the client's current identity is used and no
							// impersonation takes place.
							Aspose.Email.Clients.Exchange.WebService.IEWSClient objClient = this.Client;
							string strRoot = string.Empty;
							if (this.chkPublicFolders.Checked)
							{
								// objMailboxInfo must already be set, or the resulting exception
								// ends the run.
								strRoot = this.mailbox.RootUri;
							}
							else
							{
								strRoot = Constants.mailBoxInbox;
							}

							// With overwrite set, content goes into the root itself and strFldName
							// is not used.
							if (this.chkOverwrite.Checked)
							{
								// get the folder and not create it if it does not exist
								this.destinationFolderInfo = objClient.GetFolderInfo(strRoot);
							}
							else
							{
								// get folder if it exists or create one if it does not exist
								this.destinationFolderInfo = objClient.CreateFolder(strRoot, strFldName);

							}
						}
						else if (this.chkPST.Checked == true)
						{
							// import into the mailbox of the mapped user
							try
							{
								string strAdminUsername = String.Empty;
								string strMboxname = srcMboxFiles[intIndex].ToString();
								// map the mailbox name to the destination user
								if (this.blAddFolders)
								{
									// In folder-tree mode every file maps to the first user, so
									// MdaemonUsers must hold at least one entry.
									strMboxname = MdaemonUsers[0];
								}
								else
								{
									// This keeps the first path segment under the source directory
									// as the account name, for example "C:\in\jdoe\Inbox.box"
									// gives "jdoe".
									strMboxname = strMboxname.Substring(this.strSourceDirectory.Length + 1);
									int idxSlash = strMboxname.IndexOf('\\');
									if (idxSlash != -1)
									{
										strMboxname = strMboxname.Substring(0, idxSlash);
									}
								}

								for (int i = 0; i < MdaemonUsers.Count; i++)
								{
									try
									{
										// The account name must equal the entry, ignoring case, so
										// "jdoe2" does not take the mapping of an entry "jdoe".
										if (string.Equals(strMboxname, MdaemonUsers[i], System.StringComparison.OrdinalIgnoreCase))
										{
											strAdminUsername = MdaemonUsersMapped[i];
											break;
										}
									}
									catch
									{ }
								}

								// Files mapped to the not-applicable value are skipped entirely,
								// so no folder is created and nothing is imported.
								if (strAdminUsername != Constants.strDefaultNotApplicableImpersonateValue)
								{
									try
									{
										// impersonate the current user
										try
										{
											this.Client.ImpersonateUser(Aspose.Email.Clients.Exchange.WebService.ItemChoice.SmtpAddress, strAdminUsername);
											this.strImpersonatedUser = strAdminUsername;
										}
										catch (Exception impersonateError)
										{
											// Permission-type errors show the permissions page,
											// and any other error waits 5 seconds. Either way
											// impersonation is retried once. A second failure
											// reaches the catch below, and the file is skipped.
											if (impersonateError.Message.IndexOf(Constants.strFilterCondition_ErrorImpersonatingUser, 0) != -1
												|| (impersonateError.Message.IndexOf(Constants.strFilterCondition_ErrorLogonMailbox, 0) != -1 && this.bytSelectedApp == 16))
											{
												ShowPermissionsUndefinedPage();
											}
											else
											{
												System.Threading.Thread.Sleep(5000);
											}
											this.Client.ImpersonateUser(Aspose.Email.Clients.Exchange.WebService.ItemChoice.SmtpAddress, strAdminUsername);
											this.strImpersonatedUser = strAdminUsername;
										}

										// get the destination mailbox info
										Aspose.Email.Clients.Exchange.ExchangeMailboxInfo objMboxInfo = this.Client.GetMailboxInfo(strAdminUsername);
										// This replaces the shared mailbox info so that the
										// public-folder root below is taken from the impersonated
										// mailbox.
										mailbox = objMboxInfo;

										// if new mailbox then write status
										string strCurrentMailbox = strAdminUsername;
										if (strCurrentMailbox != strCurrentUser)
										{
											if (strCurrentMailbox.Length > 0)
											{
												try
												{
													string strLogText = string.Empty;
													strLogText = Constants.strLogItemCreatingPstWithExtension + strMboxname;

													this.WriteToReportFile(strLogText);
													strLogText = Constants.strLogSourceOfPst + strCurrentMailbox;
													this.WriteToReportFile(strLogText);

												}
												catch
												{
												}
											}

											// store current user
											strCurrentUser = strCurrentMailbox;

										}
									}
									catch (Exception)
									{
										// A failed impersonation or mailbox lookup skips this file
										// only.
										continue;
									}
								}
								else
								{
									continue;
								}

								// get or create the destination folder in the mailbox
								Aspose.Email.Clients.Exchange.WebService.IEWSClient objClient = this.Client;
								string strRoot = string.Empty;
								if (this.chkPublicFolders.Checked)
								{
									strRoot = this.mailbox.RootUri;
								}
								else
								{
									strRoot = Constants.mailBoxInbox;
								}

								if (this.chkOverwrite.Checked)
								{
									this.destinationFolderInfo = objClient.GetFolderInfo(strRoot);
								}
								else
								{
									// FolderExists returns the folder through the out parameter,
									// and the folder is created only when none was found.
									objClient.FolderExists(strRoot, strFldName, out this.destinationFolderInfo);
									if (this.destinationFolderInfo == null) this.destinationFolderInfo = objClient.CreateFolder(strRoot, strFldName);
								}
							}
							catch
							{
								// The run ends at the catch below, as a failing folder step does without mapping.
								throw;
							}
						}

						ReadFolderStructure(11, null, "", this.srcMboxFiles[intIndex].ToString(), "", null);

					}
					catch (System.Exception ex)
					{
						// One failing file stops the remaining files, and no completion log or
						// report follows.
						System.Windows.Forms.MessageBox.Show(ex.Message);

						this.ClearAllFields();

						if (this.pst != null) this.pst.Dispose();
						return;
					}
				}

				// The PST object is released after all files have been processed, or when a file fails.
				if (this.pst != null) this.pst.Dispose();

				// write completion message
				string strFolderMigrationCompleteMessage;
				string strDestination;
				if (this.c92ca4476c0a49bf9d2f6127427875024)
				{
					strFolderMigrationCompleteMessage = Constants.FolderMigrationCompleteMessageOverWritable;
				}
				else
				{
					strFolderMigrationCompleteMessage = Constants.FolderMigrationCompleteMessage;
				}

				strDestination = txtDestinationPath.Text.Trim();
				// Overwrite imports into the root, so the destination name is left out of the
				// message and the log.
				if (this.chkOverwrite.Checked)
				{
					strDestination = string.Empty;
				}
				strFolderMigrationCompleteMessage += Constants.FolderMigrationDestinationMessage
					+ strDestination;

				try
				{
					string strLogText = Constants.logEnd + strDestination;
					this.WriteToReportFile(strLogText);
					if (this.c92ca4476c0a49bf9d2f6127427875024)
					{
						this.WriteToReportFile(Constants.strLogMigrationAbortedText);
					}
					else
					{
						this.WriteToReportFile(Constants.strLogMigrationCompleteText);
					}
				}
				catch
				{
				}
				// migration finished, hide page loader
				ClearAllFields();
				DialogResult intMsgBoxResult = TopMostMessageBox.Show(strFolderMigrationCompleteMessage, this.strMessageBoxCaption);

				// Trial licenses get a second notice after the completion dialog.
				if (this.blDemo == true)
				{
					if (this.blConfigIncludeNotifyMigrationEmail == true)
					{
						strFolderMigrationCompleteMessage = Constants.strNotificationMailMessageForDemoLicense;
					}
					else
					{
						strFolderMigrationCompleteMessage = Constants.MsgTextMigrationFinishedPurchaseForFullLicense;
					}
					DialogResult intMsgBoxResultDemo = TopMostMessageBox.Show(strFolderMigrationCompleteMessage, this.strMessageBoxCaption);
				}

				string strBatchReportPath = this.strInstallationPath + Constants.strImapExportReport;
				// The report opens only if the import produced one.
				if (System.IO.File.Exists(strBatchReportPath))
				{
					System.Diagnostics.Process.Start(Constants.strTextNotePadExe, strBatchReportPath);
				}
			}
			catch (System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
				this.ClearAllFields();
			}
		}
		/// <summary>
		/// This is the same flow as StartSimpleConversion, except that impersonation is tried once
		/// without a retry or the permissions page, and ReadFolderStructure gets a different mode
		/// value.
		/// </summary>
		private void StartSimpleConversionCloud()
		{
			// convert all mbox files into folders of the destination mailbox
			try
			{
				string strCurrentUser = "";

				// process all mbox files
				for (int intIndex = 0; intIndex < this.srcMboxFiles.Count; intIndex++)
				{
					try
					{
						if (this.c92ca4476c0a49bf9d2f6127427875024 == true)
						{
							break;
						}

						// An Office 365 session from the OAuth sign-in (index 16) is renewed for
						// each source file, before the file's mailbox is impersonated below.
						if (c78866c75315e40703da4114f768d2e97 == 16)
							refreshToken();

						string strDstFolder = "";
						string strSelectedFolder = "";

						// extract the destination folder for folder trees
						if (this.blAddFolders)
						{
							// get the last directory name in the tree and use this as the folder name
							int intPos = this.strSourceDirectory.ToString().LastIndexOf('\\');
							if (intPos != -1)
							{
								strDstFolder = this.strSourceDirectory.ToString().Substring(intPos + 1);
							}
						}
						else // extract the destination folder for file conversions
						{
							int intPos = this.srcMboxFiles[intIndex].ToString().LastIndexOf('\\');
							if (intPos != -1)
							{
								// extract the name without the path
								strDstFolder = this.srcMboxFiles[intIndex].ToString().Substring(intPos + 1);
								this.strRawFileName = strDstFolder;

								// remove the file extension
								strDstFolder = System.IO.Path.GetFileNameWithoutExtension(strDstFolder);
							}

							try
							{
								// extract the primary folder for mbox structure folders, but exclude the rest of the destination name
								strSelectedFolder = this.srcMboxFiles[intIndex].ToString().Substring(this.strSourceDirectory.Length + 1);
								intPos = strSelectedFolder.LastIndexOf(Constants.fileExtensionMbox);
								if (intPos == -1) strSelectedFolder = string.Empty;
								else strSelectedFolder = strSelectedFolder.Substring(0, intPos);
							}
							catch
							{
							}
						}

						// store the name of the destination folder
						string strFldName = "";
						if (strSelectedFolder.Length > 0)
						{
							strFldName = this.txtDestinationPath.Text.ToString()
								+ Constants.standard_backslash
								+ strSelectedFolder
								+ Constants.standard_backslash
								+ strDstFolder;
						}
						else
						{
							strFldName = this.txtDestinationPath.Text.ToString() + Constants.standard_backslash + strDstFolder;
						}
						this.strCurrentDestinationFolder = strFldName;

						// import to root or subfolder
						if (this.chkPST.Checked == false)
						{
							Aspose.Email.Clients.Exchange.WebService.IEWSClient objClient = this.Client;
							string strRoot = string.Empty;
							if (this.chkPublicFolders.Checked)
							{
								strRoot = this.mailbox.RootUri;
							}
							else
							{
								strRoot = Constants.mailBoxInbox;
							}

							if (this.chkOverwrite.Checked)
							{
								// get the folder and not create it if it does not exist
								this.destinationFolderInfo = objClient.GetFolderInfo(strRoot);
							}
							else
							{
								// get folder if it exists or create one if it does not exist
								this.destinationFolderInfo = objClient.CreateFolder(strRoot, strFldName);

							}
						}
						else if (this.chkPST.Checked == true)
						{
							// import into the mailbox of the mapped user
							try
							{
								string strAdminUsername = String.Empty;
								string strMboxname = srcMboxFiles[intIndex].ToString();
								// map the mailbox name to the destination user
								if (this.blAddFolders)
								{
									// In folder-tree mode every file maps to the first user, so
									// MdaemonUsers must hold at least one entry.
									strMboxname = MdaemonUsers[0];
								}
								else
								{
									strMboxname = strMboxname.Substring(this.strSourceDirectory.Length + 1);
									int idxSlash = strMboxname.IndexOf('\\');
									if (idxSlash != -1)
									{
										strMboxname = strMboxname.Substring(0, idxSlash);
									}
								}

								for (int i = 0; i < MdaemonUsers.Count; i++)
								{
									try
									{
										// The same match as in StartSimpleConversion.
										if (string.Equals(strMboxname, MdaemonUsers[i], System.StringComparison.OrdinalIgnoreCase))
										{
											strAdminUsername = MdaemonUsersMapped[i];
											break;
										}
									}
									catch
									{ }
								}

								if (strAdminUsername != Constants.strDefaultNotApplicableImpersonateValue)
								{
									try
									{
										// impersonate the current user
										try
										{
											// Impersonation is tried once, without a retry. A
											// failure skips this file, so nothing is imported
											// under the identity the client already has.
											this.Client.ImpersonateUser(Aspose.Email.Clients.Exchange.WebService.ItemChoice.SmtpAddress, strAdminUsername);
										}
										catch (Exception)
										{
											continue;
										}

										// get the destination mailbox info
										Aspose.Email.Clients.Exchange.ExchangeMailboxInfo objMboxInfo = this.Client.GetMailboxInfo(strAdminUsername);
										mailbox = objMboxInfo;

										// if new mailbox then write status
										string strCurrentMailbox = strAdminUsername;
										if (strCurrentMailbox != strCurrentUser)
										{
											if (strCurrentMailbox.Length > 0)
											{
												try
												{
													string strLogText = string.Empty;
													strLogText = Constants.strLogItemCreatingPstWithExtension + strMboxname;
													this.WriteToReportFile(strLogText);
													strLogText = Constants.strLogSourceOfPst + strCurrentMailbox;
													this.WriteToReportFile(strLogText);
												}
												catch
												{
												}
											}

											// store current user
											strCurrentUser = strCurrentMailbox;

										}
									}
									catch (Exception)
									{
										// A failed mailbox lookup skips this file only.
										continue;
									}
								}
								else
								{
									continue;
								}

								// get or create the destination folder in the mailbox
								Aspose.Email.Clients.Exchange.WebService.IEWSClient objClient = this.Client;
								string strRoot = string.Empty;
								if (this.chkPublicFolders.Checked)
								{
									strRoot = this.mailbox.RootUri;
								}
								else
								{
									strRoot = Constants.mailBoxInbox;
								}

								if (this.chkOverwrite.Checked)
								{
									this.destinationFolderInfo = objClient.GetFolderInfo(strRoot);
								}
								else
								{
									// FolderExists returns the folder through the out parameter,
									// and the folder is created only when none was found.
									objClient.FolderExists(strRoot, strFldName, out this.destinationFolderInfo);
									if (this.destinationFolderInfo == null) this.destinationFolderInfo = objClient.CreateFolder(strRoot, strFldName);
								}
							}
							catch
							{
								// The run ends at the catch below, as a failing folder step does without mapping.
								throw;
							}
						}

						ReadFolderStructure(24, null, "", this.srcMboxFiles[intIndex].ToString(), "", null);

					}
					catch (System.Exception ex)
					{
						// One failing file stops the remaining files, and no completion log or
						// report follows.
						System.Windows.Forms.MessageBox.Show(ex.Message);

						this.ClearAllFields();

						if (this.pst != null) this.pst.Dispose();
						return;
					}
				}

				if (this.pst != null) this.pst.Dispose();

				// write completion message
				string strFolderMigrationCompleteMessage;
				string strDestination;
				if (this.c92ca4476c0a49bf9d2f6127427875024)
				{
					strFolderMigrationCompleteMessage = Constants.FolderMigrationCompleteMessageOverWritable;
				}
				else
				{
					strFolderMigrationCompleteMessage = Constants.FolderMigrationCompleteMessage;
				}

				strDestination = txtDestinationPath.Text.Trim();
				// Overwrite imports into the root, so the destination name is left out of the
				// message and the log.
				if (this.chkOverwrite.Checked)
				{
					strDestination = string.Empty;
				}
				strFolderMigrationCompleteMessage += Constants.FolderMigrationDestinationMessage
					+ strDestination;

				try
				{
					string strLogText = Constants.logEnd + strDestination;
					this.WriteToReportFile(strLogText);
					if (this.c92ca4476c0a49bf9d2f6127427875024)
					{
						this.WriteToReportFile(Constants.strLogMigrationAbortedText);
					}
					else
					{
						this.WriteToReportFile(Constants.strLogMigrationCompleteText);
					}
				}
				catch
				{
				}

				ClearAllFields();
				DialogResult intResult = TopMostMessageBox.Show(strFolderMigrationCompleteMessage, this.strMessageBoxCaption);

				if (this.blDemo == true)
				{
					if (this.blConfigIncludeNotifyMigrationEmail == true)
					{
						strFolderMigrationCompleteMessage = Constants.strNotificationMailMessageForDemoLicense;
					}
					else
					{
						strFolderMigrationCompleteMessage = Constants.MsgTextMigrationFinishedPurchaseForFullLicense;
					}
					TopMostMessageBox.Show(strFolderMigrationCompleteMessage, this.strMessageBoxCaption);
				}

				string strBatchReportPath = this.strInstallationPath + Constants.strImapExportReport;
				if (System.IO.File.Exists(strBatchReportPath))
				{
					System.Diagnostics.Process.Start(Constants.strTextNotePadExe, strBatchReportPath);
				}

			}
			catch (System.Exception ex)
			{
				System.Windows.Forms.DialogResult intResult = System.Windows.Forms.MessageBox.Show(ex.Message);

				this.ClearAllFields();
			}
		}
	}
}
