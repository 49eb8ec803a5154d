using A;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Previews the first selected row. Sub-item 1 holds the item's number counted from one,
        /// and it becomes a zero-based index: "3" becomes 2. That index is passed as both the item
        /// and the file index, and the row position is passed separately for the HTML summary.
        /// </summary>
        private void OnMessageSelected(object sender, EventArgs e)
        {
            try
            {
                // Switches to the first tab so the preview is visible.
                tabControlMain.SelectedTab = tabControlMain.TabPages[0];
                if (lvItems.SelectedItems.Count > 0)
                {
                    int selectedIndex = lvItems.Items.IndexOf(lvItems.SelectedItems[0]);
                    ListViewItem listViewItem = lvItems.Items[selectedIndex];
                    string numberText = listViewItem.SubItems[1].Text;
                    // Text that is not a number throws and is swallowed, so such rows show
                    // nothing.
                    int messageIndex = Convert.ToInt32(numberText);
                    // Numbers below 1 are ignored.
                    if (messageIndex - 1 >= 0)
                    {
                        messageIndex--;
                        // These labels are cleared first so values from the previous item do not
                        // remain for kinds that never set them.
                        lblSubject.Text = "";
                        lblFrom.Text = "";
                        lblTo.Text = "";
                        lblCC.Text = "";
                        lblBCC.Text = "";
                        ShowItemPreview(messageIndex, messageIndex, selectedIndex);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Checks rows whose image index is 0 or 1 and unchecks all the others.
        /// </summary>
        private void OnCheckImageZeroOrOne(object sender, EventArgs e)
        {
            foreach (ListViewItem listViewItem in lvItems.Items)
            {
                bool uncheck;
                if (listViewItem.ImageIndex != 0)
                {
                    uncheck = listViewItem.ImageIndex != 1;
                }
                else
                {
                    uncheck = false;
                }
                if (uncheck)
                {
                    listViewItem.Checked = false;
                }
                else
                {
                    listViewItem.Checked = true;
                }
            }
        }

        private void OnSearchMails(object sender, EventArgs e)
        {
            // The search dialog needs a scanned tree. When there are no folder nodes, a message is
            // shown instead.
            if (tvFolders.Nodes.Count <= 0)
            {
                MessageBox.Show(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62695));

                return;
            }
            new SearchMails(sourceFolderPath).ShowDialog();
        }

        /// <summary>
        /// Checks every row regardless of its image.
        /// </summary>
        private void OnCheckAll(object sender, EventArgs e)
        {
            foreach (ListViewItem listViewItem in lvItems.Items)
            {
                listViewItem.Checked = true;
            }
        }

        /// <summary>
        /// Checks rows whose image index is 1 or 3 and unchecks all the others.
        /// </summary>
        private void OnCheckImageOneOrThree(object sender, EventArgs e)
        {
            foreach (ListViewItem listViewItem in lvItems.Items)
            {
                bool uncheck;
                if (listViewItem.ImageIndex != 1)
                {
                    uncheck = listViewItem.ImageIndex != 3;
                }
                else
                {
                    uncheck = false;
                }
                if (uncheck)
                {
                    listViewItem.Checked = false;
                }
                else
                {
                    listViewItem.Checked = true;
                }
            }
        }

        /// <summary>
        /// Checks rows whose image index is 1 or 3 and unchecks all the others.
        /// </summary>
        private void OnSelectImageOneOrThree(object sender, EventArgs e)
        {
            foreach (ListViewItem listViewItem in lvItems.Items)
            {
                bool uncheck;
                if (listViewItem.ImageIndex != 1)
                {
                    uncheck = listViewItem.ImageIndex != 3;
                }
                else
                {
                    uncheck = false;
                }
                if (uncheck)
                {
                    listViewItem.Checked = false;
                }
                else
                {
                    listViewItem.Checked = true;
                }
            }
        }

        /// <summary>
        /// Replaces both attachment lists. Entries go into listedAttachments and lvAttachments in
        /// the same order, so a row position maps to the attachment at that position. A message
        /// with no attachments leaves both lists empty.
        /// </summary>
        private void ShowAttachments(Aspose.Email.Mapi.MapiMessage message)
        {
            this.lvAttachments.Items.Clear();
            this.listedAttachments.Clear();
            try
            {
                if (message.Attachments.Count > 0)
                {
                    foreach (Aspose.Email.Mapi.MapiAttachment attachment in message.Attachments)
                    {
                        this.listedAttachments.Add(attachment);
                        ListViewItem listViewItem = new ListViewItem();
                        listViewItem.Text = attachment.LongFileName;
                        this.lvAttachments.Items.Add(listViewItem);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads the folder selected in the tree. Node names are collected from the selected node
        /// up to the root and then joined root first. For example, root R, child S and selected T
        /// are stored as [T, S, R] and joined as R, S, T, with the string returned for 5446 between
        /// them.
        /// </summary>
        private void LoadSelectedFolder()
        {
            try
            {
                // Nothing happens until a source file path has been set.
                if (!(sourceFilePath == string.Empty))
                {
                    loadedNode = tvFolders.SelectedNode;
                    nodePathNames.Clear();
                    nodePathNames.Add(tvFolders.SelectedNode.Name);
                    for (TreeNode treeNode = tvFolders.SelectedNode.Parent; treeNode != null; treeNode = treeNode.Parent)
                    {
                        nodePathNames.Add(treeNode.Name);
                    }
                    string path = string.Empty;
                    string storePath = string.Empty;
                    for (int index = nodePathNames.Count - 1; index >= 0; index--)
                    {
                        string nodeName = nodePathNames[index];
                        path += nodeName;
                        // When opened from a folder, the whole joined path is kept. Otherwise the
                        // first prefix that exists as a file becomes the store path, and joining
                        // stops there.
                        if (openedFromFolder)
                        {
                            storePath = path;
                        }
                        else if (File.Exists(path))
                        {
                            storePath = path;
                            break;
                        }
                        if (index != 0)
                        {
                            path += ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5446);
                        }
                    }
                    // If no store path was found, the selection is not loaded, and the list keeps
                    // its previous columns and rows.
                    if (storePath.Length > 0)
                    {
                        sourceFilePath = storePath;
                    }
                    else
                    {
                        return;
                    }
                    if (openedFromFolder)
                    {
                        path = tvFolders.SelectedNode.FullPath;
                    }
                    else
                    {
                        path = tvFolders.SelectedNode.FullPath;
                        // The store path is cut from the tree path so selectedFolder is relative
                        // to the store. If the result starts with the string returned for 5446,
                        // its first character is dropped. Any remaining occurrences are replaced
                        // with the string returned for 6647.
                        path = path.Replace(sourceFilePath, string.Empty);
                        if (path.StartsWith(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5446)))
                        {
                            path = path.Remove(0, 1);
                        }
                        path = path.Replace(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5446), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(6647));
                    }
                    selectedFolder = path;
                    // The node's image index also serves as the folder kind. The preview treats 2
                    // as calendar and 3 as contacts, and here 18 also gets the calendar columns.
                    folderType = tvFolders.SelectedNode.ImageIndex;
                    if (lvItems != null)
                    {
                        // Columns must be empty before a Show method runs, because each one sets
                        // widths by column position.
                        lvItems.Columns.Clear();
                        lvItems.Clear();
                    }
                    toolStripButtonSearch.Enabled = false;
                    if (selectedFolder.ToLower().EndsWith(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(9352)) || folderType == 18)
                    {
                        ShowCalendar();

                    }
                    else if (selectedFolder.ToLower().EndsWith(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(9324)) || folderType == 2)
                    {
                        ShowCalendar();
                    }
                    else if (selectedFolder.ToLower().EndsWith(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(9307)) || selectedFolder.ToLower().EndsWith(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(61940)) || selectedFolder.ToLower().EndsWith(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(61959)) || folderType == 3)
                    {
                        ShowContacts();
                    }
                    else
                    {
                        ShowInboxData();
                        // Search is enabled only for mail listings.
                        toolStripButtonSearch.Enabled = true;
                    }
                    ce97059497c20f0d713fb4876648552ca.Text = "";
                    buttonNext.Enabled = true;
                    // Rows are filled in the background. If the worker is still busy this call
                    // throws, and the catch ends the method.
                    backgroundWorkerLoad.RunWorkerAsync();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds 13 columns, each using the same string as key and header. Only the first six widths
        /// are set; the rest keep the default.
        /// </summary>
        public void ShowContacts()
        {
            try
            {
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59406), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59406));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62820), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62820));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62839), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62839));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62850), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62850));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62865), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62865));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62882), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62882));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62911), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62911));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62942), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62942));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62973), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62973));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62996), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62996));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(63023), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(63023));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62130), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62130));

                this.lvItems.Columns[0].Width = 40;
                this.lvItems.Columns[1].Width = 50;
                this.lvItems.Columns[2].Width = 260;
                this.lvItems.Columns[3].Width = 200;
                this.lvItems.Columns[4].Width = 260;
                this.lvItems.Columns[5].Width = 260;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds four columns and makes the last one wide.
        /// </summary>
        public void ShowCalendar()
        {
            try
            {
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59406), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59406));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(63050), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(63050));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(33490), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(33490));
                this.lvItems.Columns[0].Width = 40;
                this.lvItems.Columns[1].Width = 50;
                this.lvItems.Columns[2].Width = 250;
                this.lvItems.Columns[3].Width = 1200;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds six columns and sets all six widths.
        /// </summary>
        public void ShowInboxData()
        {
            try
            {
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59406), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59406));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59413), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59413));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(33923), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(33923));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(40394), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(40394));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(33490), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(33490));
                this.lvItems.Columns[0].Width = 40;
                this.lvItems.Columns[1].Width = 50;
                this.lvItems.Columns[2].Width = 150;
                this.lvItems.Columns[3].Width = 120;
                this.lvItems.Columns[4].Width = 120;
                this.lvItems.Columns[5].Width = 400;
            }
            catch
            {
            }
        }

        public void ShowTasks()
        {
            try
            {
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59406), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59406));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(63059), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(63059));
                lvItems.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(33490), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(33490));
                this.lvItems.Columns[0].Width = 40;
                this.lvItems.Columns[1].Width = 50;
                this.lvItems.Columns[2].Width = 200;
                this.lvItems.Columns[3].Width = 1400;
            }
            catch
            {
            }
        }

        private void OnOpenLink(object sender, EventArgs e)
        {
            Process.Start(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(4864));
        }

        private void OnOpenLinkFromMenu(object sender, EventArgs e)
        {
            Process.Start(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(4864));
        }

        /// <summary>
        /// Resets the tree, the list and the flags before starting a scan of the chosen folder. If
        /// a step fails, the progress bar is hidden again.
        /// </summary>
        private void OnSelectSourceFolder(object sender, EventArgs e)
        {
            try
            {
                txtFind.Clear();
                lblNoFoldersFound.Visible = false;
                FolderSelect.FolderSelectDialog folderSelectDialog = new FolderSelect.FolderSelectDialog();
                if (folderSelectDialog.ShowDialog(Handle))
                {
                    lvItems.Clear();
                    progressBarScan.Visible = true;
                    openedFromFolder = false;
                    ca816fed14b78ed2321e2beb8ba3d3b16 = false;
                    lblNoFoldersFound.Visible = false;
                    tvFolders.Nodes.Clear();
                    sourceFolderPath = folderSelectDialog.FileName;
                    lblScanning.Visible = true;
                    buttonNext.Enabled = true;
                    cdc53d4752992ac3d839c2bbd93524c94 = false;
                    backgroundWorkerScan.RunWorkerAsync();
                }
            }
            catch
            {
                progressBarScan.Visible = false;
            }
        }

        private void OnOpenLinkFromButton(object sender, EventArgs e)
        {
            Process.Start(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(4864));
        }

        /// <summary>
        /// Looks for the tool by its bare name first, which File.Exists resolves against the
        /// current working directory, and then under the install path. Both branches pass
        /// resultFilePath as the argument and wait for the tool to exit before ResultFileExists
        /// runs, so the form does not respond until then. If neither file exists, nothing happens.
        /// </summary>
        private void OnRunExternalTool(object sender, EventArgs e)
        {
            try
            {
                string toolPath = s_install_path + ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5446) + ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(52210);
                if (File.Exists(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(52210)))
                {
                    externalToolStarted = true;
                    Process process = Process.Start(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(52210), resultFilePath);
                    process.WaitForExit();
                    ResultFileExists();
                }
                else if (File.Exists(toolPath))
                {
                    externalToolStarted = true;
                    Process process2 = Process.Start(toolPath, resultFilePath);
                    process2.WaitForExit();
                    ResultFileExists();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the full paths of checked nodes in depth-first order, each parent before its
        /// children. A checked child is included even when its parent is unchecked. Null gives an
        /// empty list.
        /// </summary>
        private List<string> GetCheckedNodePaths(TreeNodeCollection nodes)
        {
            List<string> list = new List<string>();
            if (nodes != null)
            {
                foreach (TreeNode treeNode in nodes)
                {
                    if (treeNode.Checked)
                    {
                        list.Add(treeNode.FullPath);
                    }
                    list.AddRange(GetCheckedNodePaths(treeNode.Nodes));
                }
            }
            return list;
        }
    }
}
