/*
 * Signs in to Exchange Web Services with an MSAL access token, then finds or creates the Exchange
 * folder that one source folder's items should go to, and hands it back through DstFolder. The
 * method first replaces the shared Client with a new EWS client and reloads the shared
 * mailboxInfo. When migration impersonation applies, it swaps mailboxInfo for MigrateAsUser's
 * mailbox. Most folder URIs used later come from that mailboxInfo, so this order is required.
 * Folder resolution then takes one of two paths: a PST-import path that maps standard folder names
 * and Gmail-style markers onto the mailbox's standard folders, or a general path that builds a
 * route under strDestinationRootFolder inside the contacts, calendar, tasks or root folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Imap;
using System.Net.Mail; //required for System.Net.Mime.MediaTypeNames
using Microsoft.Identity.Client;
using System.Runtime.InteropServices; //required for Marshal Copy of icc
using Domino;
namespace QuadeRio
{
    public partial class frmMainControl : Form
    {
		/// <summary>
		/// Rebuilds the EWS client, signs in, optionally impersonates MigrateAsUser, and then
		/// resolves or creates the destination folder into DstFolder. Every exception is swallowed,
		/// and DstFolder is cleared first, so if any step fails it is left null and never holds a
		/// folder from before.
		/// </summary>
		private void MimicConnectExchange(int SourceType, string MigrateAsUser, ref ExchangeFolderInfo DstFolder, string StrPathParent, string strFolder, string MimicUser, int intExtractType, bool boolImportFromPST, bool boolDeleteExtracted, bool boolPadToSMTPDomain, bool boolExtractToMime, bool boolFilterSpamData, bool boolAdditionalOption)
            {
                  DstFolder = null;
                  try
                  {
                  //Mimic Connect Exchange
                  try
                  {
                        // Releases the previous session before a new client is stored in the
                        // shared Client field. The empty catch also covers the case where Client
                        // is still null and Dispose throws, so sign-in goes on past this point.
                        Client.Dispose();
                  }
                        catch { }

                  // The token is requested for this one scope, read from the
                  // StrScopeToAccessUSAADParties field. A token for any other resource would need
                  // another entry in this array.
                  String[] scopes = new string[] { StrScopeToAccessUSAADParties };

                  // Blocks on the async MSAL calls with .Result. If no account is cached,
                  // FirstOrDefault gives null, the silent acquisition throws, and the outer catch
                  // ends the method with nothing resolved and DstFolder null.
                  IEnumerable<IAccount> accounts = app.GetAccountsAsync().Result;
                  // WithForceRefresh(true) makes MSAL skip any cached access token and fetch a new
                  // one from the identity provider. Each call of this method therefore makes a
                  // network round trip, even when a valid token is still cached.
                  AuthenticationResult SyveTraUSAADPartiesAuthResult = app.AcquireTokenSilent(scopes, accounts.FirstOrDefault()).WithForceRefresh(true).ExecuteAsync().Result;
                  // Only the bearer token string is kept. The expiry time and the account carried
                  // in the result are not used here.
                  var fetchedToken = SyveTraUSAADPartiesAuthResult.AccessToken;

                  //Get [OAuth] token
                  xCred = new OAuthNetworkCredential(fetchedToken);
                  if (xCred != null)
                  {
                        // The new client is built from the url field and the OAuth credential and
                        // stored in the shared Client field, so code that uses Client after this
                        // method acts under this session.
                        Client = EWSClient.GetEWSClient(url, xCred);
                  }
                  else
                  {
                        Client = EWSClient.GetEWSClient(url, emailID.Text, password.Text);
                  }

                  // Set to true as the baseline. The calendar, contacts and typed-folder branches
                  // below turn it off for their lookup and create, then set it back to true
                  // afterwards.
                  Client.UseSlashAsFolderSeparator = true;
                  // Loads the standard folder URIs for the signed-in address typed in emailID.
                  // Every lookup below is anchored on a URI from mailboxInfo, except the branches
                  // that use strRoot, so this call must run after Client is rebuilt and before
                  // folder resolution starts.
                  mailboxInfo = Client.GetMailboxInfo(emailID.Text);
                  //impersonate user on migration
                  if (chkOnMigration.Checked)
                  {
                        // Impersonation is tried only when the migration box is ticked, the source
                        // type is 11 or 23, and MigrateAsUser is not the literal
                        // "SelectExchangeMailbox". In every other case the signed-in mailbox stays
                        // the target.
                        if (SourceType == 11 || SourceType == 23)
                        {
                              if (MigrateAsUser != "SelectExchangeMailbox")
                              {
                                    try
                                    {
                                          // A failed impersonation or mailbox lookup for
                                          // MigrateAsUser ends the method with DstFolder null, so
                                          // no folder is taken from the signed-in account's
                                          // mailbox or under its identity.
                                          try
                                          {
                                                // ItemChoice.SmtpAddress makes EWS read
                                                // MigrateAsUser as an SMTP address, not as any other
                                                // kind of identifier.
                                                Client.ImpersonateUser(ItemChoice.SmtpAddress, MigrateAsUser);
                                          }
                                                catch (Exception)
                                                {
                                                      return;
                                                }

                                          // mailboxInfo is replaced only after this lookup
                                          // succeeds. From here on, every standard folder URI
                                          // belongs to the impersonated mailbox.
                                          ExchangeMailboxInfo FetchedMailboxInfo = Client.GetMailboxInfo(MigrateAsUser);
                                          mailboxInfo = FetchedMailboxInfo;
                                    }
                                          catch
                                          {
                                                return;
                                          }
                              }
                        }
                  }

            //Change DstFolder
            ExchangeFolderInfo Fetchedexchangefolder = new ExchangeFolderInfo();

                  // Everything below shares this try. Its empty catch ends resolution on any
                  // exception that no inner catch handles.
                  try
                  {
                        string strExchangeFolderName = string.Empty;
                        // LastIndexOf with a string argument compares culture-sensitively and
                        // case-sensitively. A path that begins with "C:\" in capitals therefore
                        // finds no match and takes the strFolder branch.
                        int FilePathAtIndex = StrPathParent.LastIndexOf(@"c:\");
                        if (FilePathAtIndex != -1)
                        {
                        // Keeps everything from 12 characters past the start of the last "c:\".
                        // For "c:\abcdefghi\Inbox" the match is at 0 and the result is "\Inbox".
                        // If the string ends before that position, Substring throws and the outer
                        // catch ends resolution with DstFolder still null.
                        strExchangeFolderName = StrPathParent.Substring(FilePathAtIndex + 12);
                        }
                        else
                        {
                              // When the parent path has no "c:\", the folder name passed in is
                              // used unchanged as the destination path.
                              strExchangeFolderName = strFolder;
                        }

                        // The PST-import path runs only when the import box is ticked and the
                        // source type is 11 or 24. Any other case goes to the general path, which
                        // nests folders under strDestinationRootFolder.
                        if (chkImportFromPST.Checked && (SourceType == 11 || SourceType == 24))
                        {
                                    // Keeps the text before the "Top of Personal Folders" marker,
                                    // less one character for the separator in front of it. For
                                    // example, "Export\Top of Personal Folders\Inbox" has the
                                    // marker at index 7 and gives "Export". A marker at index 0
                                    // has nothing and no separator before it, and gives "".
                                    int IndexToExtractSubfolder = MimicUser.IndexOf(@"Top of Personal Folders", 0);
                                    if (IndexToExtractSubfolder != -1)
                                    {
                                          MimicUser = MimicUser.Substring(0, Math.Max(IndexToExtractSubfolder - 1, 0));
                                    }

                                    // English names of the standard folders, with calendar and
                                    // contacts taken from fields. Only the Gmail-style branches
                                    // further down read these, where they look for a name followed
                                    // by a backslash. The standard-folder suffix tests that come
                                    // first use fixed English literals instead.
                                    string _strDeletedItems = "Deleted Items";
                                    string _strInbox = "Inbox";
                                    string _strOutbox = "Outbox";
                                    string _strDrafts = "Drafts";
                                    string _strSentItems = "Sent Items";
                                    string _strCalendarFolder = _strCalendar;
                                    string _strContactsFolder = _strContacts;
                                    if (chkHandleI18N.Checked)
                                    {
                                          // Passed by ref so that HandleI18NSubs can put other
                                          // names in place of these defaults before the
                                          // Gmail-style branches compare against them.
                                          HandleI18NSubs(ref _strDeletedItems, ref _strInbox, ref _strOutbox, ref _strDrafts, ref _strSentItems, ref _strCalendarFolder, ref _strContactsFolder);
                                    }

                                    //Create folder
                                    try
                                    {
                                          // When i18n handling is off this stays empty, and
                                          // MimicUser keeps the value it had after the "Top of
                                          // Personal Folders" trim.
                                          string strI18NLookup = string.Empty;
                                          if (chkHandleI18N.Checked)
                                          {
                                                // SubExtensionCheck receives MimicUser by ref and
                                                // can rewrite it in place. Its return value is a
                                                // separate result, which is handled just below.
                                                strI18NLookup = SubExtensionCheck(ref MimicUser);
                                          }

                                          //copy
                                          string strFolderNameTransform = MimicUser;
                                          // strFolderNameTransform was copied before this swap.
                                          // The suffix tests below therefore see MimicUser as
                                          // SubExtensionCheck left it, while a non-empty returned
                                          // name replaces MimicUser only for the last-resort
                                          // create under RootUri.
                                          if (strI18NLookup.Length > 0)
                                          {
                                                MimicUser = strI18NLookup;
                                          }

                                          // Standard folders are tested first, in this order, and
                                          // the first lowercase suffix that matches wins. These
                                          // branches only fetch an existing folder and never
                                          // create one. For example, "Archive\Inbox" resolves to
                                          // the Inbox, "Unsent" ends with "sent" and resolves to
                                          // Sent Items, and "Personal Journal" resolves to the
                                          // Journal.
                                          if (strFolderNameTransform.ToLower().EndsWith("notes"))
                                          {
                                                DstFolder = Client.GetFolderInfo(mailboxInfo.NotesUri);
                                          }
                                          else if (strFolderNameTransform.ToLower().EndsWith(_strTasks.ToLower()))
                                          {
                                                DstFolder = Client.GetFolderInfo(mailboxInfo.TasksUri);
                                          }
                                          else if (strFolderNameTransform.ToLower().EndsWith("inbox"))
                                          {
                                                DstFolder = Client.GetFolderInfo(mailboxInfo.InboxUri);
                                          }
                                          else if (strFolderNameTransform.ToLower().EndsWith("deleted items"))
                                          {
                                                DstFolder = Client.GetFolderInfo(mailboxInfo.DeletedItemsUri);
                                          }
                                          else if (strFolderNameTransform.ToLower().EndsWith("drafts"))
                                          {
                                                DstFolder = Client.GetFolderInfo(mailboxInfo.DraftsUri);
                                          }
                                          else if (strFolderNameTransform.ToLower().EndsWith("sent items") || strFolderNameTransform.ToLower().EndsWith("sent"))
                                          {
                                                DstFolder = Client.GetFolderInfo(mailboxInfo.SentItemsUri);
                                          }
                                          else if (strFolderNameTransform.ToLower().EndsWith("outbox"))
                                          {
                                                DstFolder = Client.GetFolderInfo(mailboxInfo.OutboxUri);
                                          }
                                          else if (strFolderNameTransform.ToLower().EndsWith("journal"))
                                          {
                                                DstFolder = Client.GetFolderInfo(mailboxInfo.JournalUri);
                                          }
                                          //Is calendar
                                          else if ((strFolder.ToLower().EndsWith(_strCalendar.ToLower()) && !strFolder.ToLower().EndsWith("취소된 모임"))
                                          || (strFolder.ToLower().EndsWith("calendario") && !strFolder.ToLower().EndsWith("calendarioanulado")))
                                          {
                                                DstFolder = Client.GetFolderInfo(mailboxInfo.CalendarUri);
                                          }
                                          //Is contacts
                                          else if ((strFolder.ToLower().EndsWith(_strContacts.ToLower()) && !strFolder.ToLower().EndsWith("연락처 최근 항목")) || (strFolder.ToLower().EndsWith("contatti") && !strFolder.ToLower().EndsWith("ultimielementiconcatto"))) 
                                          {
                                                // Same pattern for contacts: _strContacts or
                                                // "contatti" as a suffix, each with its own excluded
                                                // longer suffix, resolves to the existing Contacts
                                                // folder.
                                                DstFolder = Client.GetFolderInfo(mailboxInfo.ContactsUri);
                                          }
                                          else if (strExchangeFolderName.IndexOf(_strGmailFolderProcessing, StringComparison.OrdinalIgnoreCase) != -1)
                                          {
                                                // This variant is the only one in the chain that is
                                                // parented on the strRoot field rather than on a URI
                                                // from mailboxInfo.
                                                strExchangeFolderName = strExchangeFolderName.Replace(_strFolderNameToDelimitGmail, "");
                                                string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                                // The bool result is discarded; only the out folder
                                                // matters. A null there leads to CreateFolder with
                                                // the same parent and path.
                                                _ = Client.FolderExists(strRoot, strExchangeFolderPath, out DstFolder);
                                                if (DstFolder is null)
                                                {
                                                      DstFolder = Client.CreateFolder(strRoot, strExchangeFolderPath);
                                                }
                                          }
                                          //Is [Gmail] variant of Notes
                                          else if (strExchangeFolderName.IndexOf(_strGmailFolderNotes, StringComparison.OrdinalIgnoreCase) != -1)
                                          {
                                                // The text removed here is _strGmailNotes, not the
                                                // _strGmailFolderNotes marker that selected this
                                                // branch. Whatever remains becomes a subfolder path
                                                // under the Notes folder.
                                                strExchangeFolderName = strExchangeFolderName.Replace(_strGmailNotes, "");
                                                string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                                _ = Client.FolderExists(mailboxInfo.NotesUri, strExchangeFolderPath, out DstFolder);
                                                if (DstFolder is null)
                                                {
                                                      DstFolder = Client.CreateFolder(mailboxInfo.NotesUri, strExchangeFolderPath);
                                                }
                                          }
                                          //Is [Gmail] variant of Tasks
                                          else if (strExchangeFolderName.IndexOf(_strGmailFolderTask, StringComparison.OrdinalIgnoreCase) != -1)
                                          {
                                                // After _strGmailFolderTaskPriorToDelimit is
                                                // removed, the remainder is found or created under
                                                // the Tasks folder.
                                                strExchangeFolderName = strExchangeFolderName.Replace(_strGmailFolderTaskPriorToDelimit, "");
                                                string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                                _ = Client.FolderExists(mailboxInfo.TasksUri, strExchangeFolderPath, out DstFolder);
                                                if (DstFolder is null)
                                                {
                                                      DstFolder = Client.CreateFolder(mailboxInfo.TasksUri, strExchangeFolderPath);
                                                }
                                          }
                                          //Is [Gmail] variant of Inbox
                                          else if (strExchangeFolderName.IndexOf(_strGmailFolderInboxRoot, StringComparison.OrdinalIgnoreCase) != -1 || strExchangeFolderName.IndexOf(_strInbox + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                          {
                                                // Either a Gmail inbox marker or the inbox name
                                                // followed by a backslash selects this branch.
                                                // Replace removes every occurrence of that prefix.
                                                // With the default name, "Inbox\Projects\Alpha"
                                                // becomes "Projects/Alpha" under the Inbox, and
                                                // "Inbox\Inbox\A" becomes just "A".
                                                if (strExchangeFolderName.IndexOf(_strInbox + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                      strExchangeFolderName = strExchangeFolderName.Replace(_strInbox + @"\", "");
                                                }
                                                strExchangeFolderName = strExchangeFolderName.Replace(_strGmailInboxRootToRemovePriorToDelimit, "");
                                                string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                                _ = Client.FolderExists(mailboxInfo.InboxUri, strExchangeFolderPath, out DstFolder);
                                                if (DstFolder is null)
                                                {
                                                      DstFolder = Client.CreateFolder(mailboxInfo.InboxUri, strExchangeFolderPath);
                                                }
                                          }
                                          //Is [Gmail] variant of DeletedItems
                                          else if (strExchangeFolderName.IndexOf(_strGmailFolderDeletedItems, StringComparison.OrdinalIgnoreCase) != -1 || strExchangeFolderName.IndexOf(_strDeletedItems + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                          {
                                                // Deleted Items follows the Inbox pattern. The name
                                                // plus backslash is stripped everywhere, then the
                                                // Gmail marker, and the rest is nested under the
                                                // Deleted Items folder.
                                                if (strExchangeFolderName.IndexOf(_strDeletedItems + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                      strExchangeFolderName = strExchangeFolderName.Replace(_strDeletedItems + @"\", "");
                                                }
                                                strExchangeFolderName = strExchangeFolderName.Replace(_strGmailDeletedItems, "");
                                                string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                                _ = Client.FolderExists(mailboxInfo.DeletedItemsUri, strExchangeFolderPath, out DstFolder);
                                                if (DstFolder is null)
                                                {
                                                      DstFolder = Client.CreateFolder(mailboxInfo.DeletedItemsUri, strExchangeFolderPath);
                                                }
                                          }
                                          //Is [Gmail] variant of Drafts
                                          else if (strExchangeFolderName.IndexOf(_strGmailFolderDrafts, StringComparison.OrdinalIgnoreCase) != -1 || strExchangeFolderName.IndexOf(_strDrafts + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                          {
                                                // Same stripping for Drafts: the name prefix first,
                                                // then _strGmailDrafts, with the remaining path
                                                // nested under the Drafts folder.
                                                if (strExchangeFolderName.IndexOf(_strDrafts + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                      strExchangeFolderName = strExchangeFolderName.Replace(_strDrafts + @"\", "");
                                                }
                                                strExchangeFolderName = strExchangeFolderName.Replace(_strGmailDrafts, "");
                                                string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                                _ = Client.FolderExists(mailboxInfo.DraftsUri, strExchangeFolderPath, out DstFolder);
                                                if (DstFolder is null)
                                                {
                                                      DstFolder = Client.CreateFolder(mailboxInfo.DraftsUri, strExchangeFolderPath);
                                                }
                                          }
                                          //Is [Gmail] variant of SentItems
                                          else if (strExchangeFolderName.IndexOf(_strGmailFolderSentItems, StringComparison.OrdinalIgnoreCase) != -1 || (strExchangeFolderName.IndexOf(_strGmailFolderSentItemsSlashed, StringComparison.OrdinalIgnoreCase) != -1 || strExchangeFolderName.IndexOf(_strSentItems + @"\", StringComparison.OrdinalIgnoreCase) != -1))
                                          {
                                                // Three tests select Sent Items: two Gmail marker
                                                // forms, and the sent-items name plus a backslash.
                                                // After the name prefix, _strGmailSentItemsRoot and
                                                // then _strGmailSentItemsSlashed are removed before
                                                // the path is nested under Sent Items.
                                                if (strExchangeFolderName.IndexOf(_strSentItems + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                      strExchangeFolderName = strExchangeFolderName.Replace(_strSentItems + @"\", "");
                                                }
                                                strExchangeFolderName = strExchangeFolderName.Replace(_strGmailSentItemsRoot, "");
                                                strExchangeFolderName = strExchangeFolderName.Replace(_strGmailSentItemsSlashed, "");
                                                string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                                _ = Client.FolderExists(mailboxInfo.SentItemsUri, strExchangeFolderPath, out DstFolder);
                                                if (DstFolder is null)
                                                {
                                                      DstFolder = Client.CreateFolder(mailboxInfo.SentItemsUri, strExchangeFolderPath);
                                                }
                                          }
                                          //Is [Gmail] variant of Outbox
                                          else if (strExchangeFolderName.IndexOf(_strGmailFolderOutbox, StringComparison.OrdinalIgnoreCase) != -1)
                                          {
                                                // Outbox and Journal have no name-plus-backslash
                                                // test; only their Gmail markers select these two
                                                // branches.
                                                strExchangeFolderName = strExchangeFolderName.Replace(_strGmailOutbox, "");
                                                string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                                _ = Client.FolderExists(mailboxInfo.OutboxUri, strExchangeFolderPath, out DstFolder);
                                                if (DstFolder is null)
                                                {
                                                      DstFolder = Client.CreateFolder(mailboxInfo.OutboxUri, strExchangeFolderPath);
                                                }
                                          }
                                          //Is [Gmail] variant of Journal
                                          else if (strExchangeFolderName.IndexOf(_strGmailFolderJournal, StringComparison.OrdinalIgnoreCase) != -1)
                                          {
                                                strExchangeFolderName = strExchangeFolderName.Replace(_strGmailJournal, "");
                                                string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                                _ = Client.FolderExists(mailboxInfo.JournalUri, strExchangeFolderPath, out DstFolder);
                                                if (DstFolder is null)
                                                {
                                                      DstFolder = Client.CreateFolder(mailboxInfo.JournalUri, strExchangeFolderPath);
                                                }
                                          }
                                          //Is [Gmail] variant of Calendar
                                          else if (strExchangeFolderName.IndexOf(_strGmailFolderCalendar, StringComparison.OrdinalIgnoreCase) != -1 || strExchangeFolderName.IndexOf(_strCalendarFolder + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                          {
                                                // Remove takes out only the first occurrence, at the
                                                // index found, and the extra 1 in the length also
                                                // drops the backslash after the name. With an
                                                // 8-character calendar name found at index 4,
                                                // characters 4 through 12 are removed.
                                                int IndexToAdjust = strExchangeFolderName.IndexOf(_strCalendarFolder + @"\", StringComparison.OrdinalIgnoreCase);
                                                if (IndexToAdjust != -1)
                                                {
                                                      strExchangeFolderName = strExchangeFolderName.Remove(IndexToAdjust, _strCalendarFolder.Length + 1);
                                                }

                                                IndexToAdjust = strExchangeFolderName.IndexOf(_strGmailFolderCalendar, StringComparison.OrdinalIgnoreCase);
                                                if (IndexToAdjust != -1)
                                                {
                                                      // Removes nine characters starting where the Gmail
                                                      // calendar marker was found. Any _strGmailCalendar
                                                      // text still left is then removed by Replace.
                                                      strExchangeFolderName = strExchangeFolderName.Remove(IndexToAdjust, 9);
                                                }

                                                strExchangeFolderName = strExchangeFolderName.Replace(_strGmailCalendar, "");
                                                string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                                // The separator is turned off only around this
                                                // lookup and create, and is turned back on after
                                                // them. CreateFolder receives
                                                // ExchangeFolderType.Appointment, so a new folder is
                                                // made as an appointment folder.
                                                Client.UseSlashAsFolderSeparator = false;
                                                _ = Client.FolderExists(mailboxInfo.CalendarUri, strExchangeFolderPath, out DstFolder);
                                                if (DstFolder is null)
                                                {
                                                      DstFolder = Client.CreateFolder(mailboxInfo.CalendarUri, strExchangeFolderPath, ExchangeFolderType.Appointment);
                                                }
                                                Client.UseSlashAsFolderSeparator = true;
                                          }
                                          //Is [Gmail] variant of Contacts
                                          else if (strExchangeFolderName.IndexOf(_strGmailFolderContacts, StringComparison.OrdinalIgnoreCase) != -1 || strExchangeFolderName.IndexOf(_strContactsFolder + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                          {
                                                // Contacts mirrors the calendar branch. First the
                                                // contacts name plus backslash is removed once, then
                                                // nine characters at the Gmail contacts marker, then
                                                // _strGmailContacts by Replace.
                                                int IndexToAdjust = strExchangeFolderName.IndexOf(_strContactsFolder + @"\", StringComparison.OrdinalIgnoreCase);
                                                if (IndexToAdjust != -1)
                                                {
                                                      strExchangeFolderName = strExchangeFolderName.Remove(IndexToAdjust, _strContactsFolder.Length + 1);
                                                }

                                                IndexToAdjust = strExchangeFolderName.IndexOf(_strGmailFolderContacts, StringComparison.OrdinalIgnoreCase);
                                                if (IndexToAdjust != -1)
                                                {
                                                      strExchangeFolderName = strExchangeFolderName.Remove(IndexToAdjust, 9);
                                                }

                                                strExchangeFolderName = strExchangeFolderName.Replace(_strGmailContacts, "");
                                                string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                                Client.UseSlashAsFolderSeparator = false;
                                                _ = Client.FolderExists(mailboxInfo.ContactsUri, strExchangeFolderPath, out DstFolder);
                                                if (DstFolder is null)
                                                {
                                                      // When the lookup finds nothing, the folder is
                                                      // created as ExchangeFolderType.Contact beneath the
                                                      // Contacts folder.
                                                      DstFolder = Client.CreateFolder(mailboxInfo.ContactsUri, strExchangeFolderPath, ExchangeFolderType.Contact);
                                                }
                                                Client.UseSlashAsFolderSeparator = true;
                                          }
                                          else
                                          {
                                                //Create folders accounting for the extract type
                                                if (intExtractType == 6)
                                                {
                                                      // With no name match, the extract type picks the
                                                      // folder kind: 6 gives a contact folder, 11 an
                                                      // appointment folder and 15 a task folder, each
                                                      // under RootUri. Each of these branches has its own
                                                      // empty catch, so a failure does not reach the
                                                      // MimicUser retry used by the plain branch below.
                                                      try
                                                      {
                                                            Client.UseSlashAsFolderSeparator = false;
                                                            string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                                            _ = Client.FolderExists(mailboxInfo.RootUri, strExchangeFolderPath, out DstFolder);
                                                            if (DstFolder is null)
                                                            {
                                                                  DstFolder = Client.CreateFolder(mailboxInfo.RootUri, strExchangeFolderPath, ExchangeFolderType.Contact);
                                                            }
                                                            Client.UseSlashAsFolderSeparator = true;
                                                      }
                                                      catch { }
                                                }
                                                else if (intExtractType == 11)
                                                {
                                                      // Extract type 11 takes the same steps, but creates
                                                      // the folder as ExchangeFolderType.Appointment.
                                                      try
                                                      {
                                                            Client.UseSlashAsFolderSeparator = false;
                                                            string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                                            _ = Client.FolderExists(mailboxInfo.RootUri, strExchangeFolderPath, out DstFolder);
                                                            if (DstFolder is null)
                                                            {
                                                                  DstFolder = Client.CreateFolder(mailboxInfo.RootUri, strExchangeFolderPath, ExchangeFolderType.Appointment);
                                                            }
                                                            Client.UseSlashAsFolderSeparator = true;
                                                      }
                                                      catch { }
                                                }
                                                else if (intExtractType == 15)
                                                {
                                                      try
                                                      {
                                                            Client.UseSlashAsFolderSeparator = false;
                                                            string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                                            _ = Client.FolderExists(mailboxInfo.RootUri, strExchangeFolderPath, out DstFolder);
                                                            if (DstFolder is null)
                                                            {
                                                                  DstFolder = Client.CreateFolder(mailboxInfo.RootUri, strExchangeFolderPath, ExchangeFolderType.Task);
                                                            }
                                                            Client.UseSlashAsFolderSeparator = true;
                                                      }
                                                      catch { }
                                                }
                                                else
                                                {
                                                      // Other extract types make a plain folder under
                                                      // RootUri with the separator on. For example,
                                                      // "Projects\Alpha" is looked up and created as
                                                      // "Projects/Alpha".
                                                      string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                                      Client.UseSlashAsFolderSeparator = true;
                                                      try
                                                      {
                                                            _ = Client.FolderExists(mailboxInfo.RootUri, strExchangeFolderPath, out DstFolder);
                                                            if (DstFolder is null)
                                                            {
                                                                  DstFolder = Client.CreateFolder(mailboxInfo.RootUri, strExchangeFolderPath);
                                                            }
                                                      }
                                                      catch
                                                      {
                                                            //Check whether folder exists
                                                            _ = Client.FolderExists(mailboxInfo.RootUri, MimicUser, out DstFolder);

                                                            //Create folder
                                                            if (DstFolder is null)
                                                            {
                                                                  // If the path lookup or create throws, a second
                                                                  // attempt uses MimicUser as the folder name under
                                                                  // RootUri. That value may be the SubExtensionCheck
                                                                  // result. An exception here is caught by the empty
                                                                  // catch around the whole PST block.
                                                                  DstFolder = Client.CreateFolder(mailboxInfo.RootUri, MimicUser);
                                                            }
                                                      }
                                                }
                                          }
                                    }
                                    catch { }
                        }
                        else
                        {
                              //Handle i18n
                              if (chkHandleI18N.Checked)
                              {
                                    // Rebuilds the path one backslash-separated segment at a time.
                                    // Each segment is cut at its first "!", offered to
                                    // SubExtensionCheck, and appended with a backslash. strFolder
                                    // is used up as the loop runs, so afterwards it holds only the
                                    // last segment, which the container tests below read.
                                    int i = 0;
                                    int d = 0;
                                    string strAssembledPath = String.Empty;
                                    while (i != -1)
                                    {
                                          i = strFolder.IndexOf(@"\");
                                          if (i != -1)
                                          {
                                                string strTemp = strFolder.Substring(0, i);
                                                int q = strTemp.IndexOf("!", 0);
                                                if (q != -1)
                                                {
                                                      // Everything from the first "!" onward is dropped,
                                                      // so "Mail!x" becomes "Mail".
                                                      strTemp = strTemp.Remove(q, strTemp.Length - q);
                                                }

                                                string strTransformedFolderName = string.Empty;
                                                if (chkHandleI18N.Checked)
                                                {
                                                      strTransformedFolderName = SubExtensionCheck(ref strTemp);
                                                }
                                                if (strTransformedFolderName.Length > 0)
                                                {
                                                      strTemp = strTransformedFolderName;
                                                }

                                                // With the PST box ticked, the first segment is
                                                // blanked. Because an empty assembled path takes the
                                                // next segment without a separator, that segment
                                                // disappears completely. When SubExtensionCheck
                                                // returns an empty string, "Top\Sub\Leaf" gives
                                                // "Sub\Leaf".
                                                if (d == 0)
                                                {
                                                      if (chkImportFromPST.Checked)
                                                      {
                                                            strTemp = string.Empty;
                                                      }
                                                }
                                                if (strAssembledPath.Length == 0)
                                                {
                                                      strAssembledPath += strTemp;
                                                }
                                                else
                                                {
                                                      strAssembledPath += @"\" + strTemp;
                                                }
                                                // Drops the segment and its backslash. Each pass
                                                // shortens strFolder, and the loop ends at the break
                                                // once no backslash is left.
                                                strFolder = strFolder.Remove(0, i + 1);
                                          }
                                          else
                                          {
                                                int w = strFolder.IndexOf("!", 0);
                                                if (w != -1)
                                                {
                                                      // The last segment gets the same "!" cut and
                                                      // substitution. It is then appended, and the loop
                                                      // stops.
                                                      strFolder = strFolder.Remove(w, strFolder.Length - w);
                                                }

                                                string strTransformedFolderName = string.Empty;
                                                if (chkHandleI18N.Checked)
                                                {
                                                      strTransformedFolderName = SubExtensionCheck(ref strFolder);
                                                }
                                                if (strTransformedFolderName.Length > 0)
                                                {
                                                      strFolder = strTransformedFolderName;
                                                }

                                                if (strAssembledPath.Length == 0)
                                                {
                                                      strAssembledPath += strFolder;
                                                }
                                                else
                                                {
                                                      strAssembledPath += @"\" + strFolder;
                                                }
                                                break;
                                          }
                                          // d counts the segments processed so far; only the first
                                          // one, d == 0, is treated differently.
                                          d++;
                                    }

                                    // Replaces the name derived from StrPathParent. Without i18n
                                    // handling, that earlier value stays, and strFolder is left
                                    // whole for the tests below.
                                    strExchangeFolderName = strAssembledPath;
                              }

                              //Set up based on Source's Folder's ClassContainer
                              if (strFolder.ToLower().EndsWith(_strContacts.ToLower())
                              || intExtractType == 6)
                              {
                                    // The container is chosen by strFolder's suffix or the extract
                                    // type, checked in the order contacts, calendar, tasks, so
                                    // extract type 6 gives a contacts folder whatever the name
                                    // ends with. The path is strDestinationRootFolder plus "/"
                                    // plus the slash form of the name: "Migrated" and "Sub\Leaf"
                                    // give "Migrated/Sub/Leaf" under the Contacts folder.
                                    try
                                    {
                                          string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                          string strCheckFolderPath = strDestinationRootFolder + "/" + strExchangeFolderPath;
                                          Client.UseSlashAsFolderSeparator = false;
                                          _ = Client.FolderExists(mailboxInfo.ContactsUri, strCheckFolderPath, out DstFolder);
                                          if (DstFolder is null)
                                          {
                                                DstFolder = Client.CreateFolder(mailboxInfo.ContactsUri, strCheckFolderPath, ExchangeFolderType.Contact);
                                          }
                                          Client.UseSlashAsFolderSeparator = true;
                                    }
                                    catch { }
                              }
                              else if (strFolder.ToLower().EndsWith(_strCalendar.ToLower())
                              || intExtractType == 11)
                              {
                                    // Calendar counterpart: extract type 11 or a _strCalendar
                                    // suffix nests the path under the Calendar folder as an
                                    // appointment folder.
                                    try
                                    {
                                          string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                          string strCheckFolderPath = strDestinationRootFolder + "/" + strExchangeFolderPath;
                                          Client.UseSlashAsFolderSeparator = false;
                                          _ = Client.FolderExists(mailboxInfo.CalendarUri, strCheckFolderPath, out DstFolder);
                                          if (DstFolder is null)
                                          {
                                                DstFolder = Client.CreateFolder(mailboxInfo.CalendarUri, strCheckFolderPath, ExchangeFolderType.Appointment);
                                          }
                                          Client.UseSlashAsFolderSeparator = true;
                                    }
                                    catch { }
                              }
                              else if (strFolder.ToLower().EndsWith(_strTasks.ToLower())
                              || intExtractType == 15)
                              {
                                    // Tasks counterpart: extract type 15 or a _strTasks suffix
                                    // nests the path under the Tasks folder as a task folder.
                                    try
                                    {
                                          string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                          string strCheckFolderPath = strDestinationRootFolder + "/" + strExchangeFolderPath;
                                          Client.UseSlashAsFolderSeparator = false;
                                          _ = Client.FolderExists(mailboxInfo.TasksUri, strCheckFolderPath, out DstFolder);
                                          if (DstFolder is null)
                                          {
                                                DstFolder = Client.CreateFolder(mailboxInfo.TasksUri, strCheckFolderPath, ExchangeFolderType.Task);
                                          }
                                          Client.UseSlashAsFolderSeparator = true;
                                    }
                                    catch { }
                              }
                              else
                              {
                                    // Plain folders have no inner catch here, so a failed lookup
                                    // or create falls through to the method's outer empty catch.
                                    Client.UseSlashAsFolderSeparator = true;
                                    string strExchangeFolderPath = strExchangeFolderName.Replace(@"\", "/");
                                    string strCheckFolderPath = strDestinationRootFolder + "/" + strExchangeFolderPath;
                                    string _strFolderPointer = string.Empty;
                                    // With the Gmail option ticked, the path is nested under the
                                    // mailbox's RootUri. Otherwise it goes under the strRoot
                                    // field, the same parent that the Gmail processing branch of
                                    // the PST path uses.
                                    if (chkDealWithGmail.Checked)
                                    {
                                          _strFolderPointer = mailboxInfo.RootUri;
                                    }
                                    else
                                    {
                                          _strFolderPointer = strRoot;
                                    }
                                    _ = Client.FolderExists(_strFolderPointer, strCheckFolderPath, out DstFolder);
                                    if (DstFolder is null)
                                    {
                                          DstFolder = Client.CreateFolder(_strFolderPointer, strCheckFolderPath);
                                    }
                              }
                        }
                  }
                  catch { }
                  }
                  catch { }
            }

    }
}
