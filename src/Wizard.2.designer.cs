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
        private void OnMessageSelected(object sender, EventArgs e)
        {
            try
            {
                cc4e5f6586e26aff26d4501bdaa84969c.SelectedTab = cc4e5f6586e26aff26d4501bdaa84969c.TabPages[0];
                if (c0080a5b3642f89cb1fa8029f73e49008.SelectedItems.Count > 0)
                {
                    int selectedIndex = c0080a5b3642f89cb1fa8029f73e49008.Items.IndexOf(c0080a5b3642f89cb1fa8029f73e49008.SelectedItems[0]);
                    ListViewItem listViewItem = c0080a5b3642f89cb1fa8029f73e49008.Items[selectedIndex];
                    string numberText = listViewItem.SubItems[1].Text;
                    int messageIndex = Convert.ToInt32(numberText);
                    if (messageIndex - 1 >= 0)
                    {
                        messageIndex--;
                        cf2265f2dfa1ea532eba2f98f793110d4.Text = "";
                        cf2e40cc950cc9832889d32778d87de6f.Text = "";
                        ce805c84537189693636d8d3f7a2f7a94.Text = "";
                        c1c6266fab53a035b66114c5f60d050e6.Text = "";
                        c288c0af981da216d492abe6bd0c7a531.Text = "";
                        ce448b645e605c7842d53f052fae8eb40(messageIndex, messageIndex, selectedIndex);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void OnCheckImageZeroOrOne(object sender, EventArgs e)
        {
            foreach (ListViewItem listViewItem in c0080a5b3642f89cb1fa8029f73e49008.Items)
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
            if (c5f10f23420f6f962b33580dd30680076.Nodes.Count <= 0)
            {
                DialogResult dialogResult = MessageBox.Show(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62695));

                return;
            }
            DialogResult dialogResult2 = new SearchMails(cdec72a7c09c6cf8f16888c6f89ebdad3).ShowDialog();
        }

        private void OnCheckAll(object sender, EventArgs e)
        {
            foreach (ListViewItem listViewItem in c0080a5b3642f89cb1fa8029f73e49008.Items)
            {
                listViewItem.Checked = true;
            }
        }

        private void OnCheckImageOneOrThree(object sender, EventArgs e)
        {
            foreach (ListViewItem listViewItem in c0080a5b3642f89cb1fa8029f73e49008.Items)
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

        private void OnSelectImageOneOrThree(object sender, EventArgs e)
        {
            foreach (ListViewItem listViewItem in c0080a5b3642f89cb1fa8029f73e49008.Items)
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

        private void ShowAttachments(Aspose.Email.Mapi.MapiMessage message)
        {
            this.c0457042f9814b52c6afa494d45bd091b.Items.Clear();
            this.cc2623919afc8b490f90f7c0e5807df4e.Clear();
            try
            {
                if (message.Attachments.Count > 0)
                {
                    foreach (Aspose.Email.Mapi.MapiAttachment mapiAttachment in message.Attachments)
                    {
                        Aspose.Email.Mapi.MapiAttachment attachment = mapiAttachment;
                        this.cc2623919afc8b490f90f7c0e5807df4e.Add(attachment);
                        ListViewItem listViewItem = new ListViewItem();
                        Path.GetExtension(attachment.LongFileName);
                        listViewItem.Text = attachment.LongFileName;
                        ListViewItem addedItem = this.c0457042f9814b52c6afa494d45bd091b.Items.Add(listViewItem);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void LoadSelectedFolder()
        {
            try
            {
                if (!(ccbae9752f8dc67d45c64a0e1fea0e01c == string.Empty))
                {
                    c4887551b724fc6b20925fdc5c3127464 = c5f10f23420f6f962b33580dd30680076.SelectedNode;
                    ca4d05ffde10ed8c9bec8cfdf5272c985.Clear();
                    ca4d05ffde10ed8c9bec8cfdf5272c985.Add(c5f10f23420f6f962b33580dd30680076.SelectedNode.Name);
                    for (TreeNode treeNode = c5f10f23420f6f962b33580dd30680076.SelectedNode.Parent; treeNode != null; treeNode = treeNode.Parent)
                    {
                        ca4d05ffde10ed8c9bec8cfdf5272c985.Add(treeNode.Name);
                    }
                    string path = string.Empty;
                    string storePath = string.Empty;
                    for (int index = ca4d05ffde10ed8c9bec8cfdf5272c985.Count - 1; index >= 0; index--)
                    {
                        string nodeName = ca4d05ffde10ed8c9bec8cfdf5272c985[index];
                        path += nodeName;
                        if (cc91f8946371d00458ebd646d7c397f94)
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
                    if (storePath.Length > 0)
                    {
                        ccbae9752f8dc67d45c64a0e1fea0e01c = storePath;
                    }
                    else
                    {
                        return;
                    }
                    if (cc91f8946371d00458ebd646d7c397f94)
                    {
                        path = c5f10f23420f6f962b33580dd30680076.SelectedNode.FullPath;
                    }
                    else
                    {
                        path = c5f10f23420f6f962b33580dd30680076.SelectedNode.FullPath;
                        path = path.Replace(ccbae9752f8dc67d45c64a0e1fea0e01c, string.Empty);
                        if (path.Substring(0, 1) == ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5446))
                        {
                            path = path.Remove(0, 1);
                        }
                        path = path.Replace(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5446), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(6647));
                    }
                    c3a82f5805539502ddfa922307d2aba27 = path;
                    ca10e62d5117eb41031f6d852bef0a571 = c5f10f23420f6f962b33580dd30680076.SelectedNode.ImageIndex;
                    if (c0080a5b3642f89cb1fa8029f73e49008 != null)
                    {
                        c0080a5b3642f89cb1fa8029f73e49008.Columns.Clear();
                        c0080a5b3642f89cb1fa8029f73e49008.Clear();
                    }
                    c50db7257ffc46da374f5783385d96206.Enabled = false;
                    if (c3a82f5805539502ddfa922307d2aba27.ToLower().EndsWith(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(9352)) || ca10e62d5117eb41031f6d852bef0a571 == 18)
                    {
                        ShowCalendar();

                    }
                    else if (c3a82f5805539502ddfa922307d2aba27.ToLower().EndsWith(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(9324)) || ca10e62d5117eb41031f6d852bef0a571 == 2)
                    {
                        ShowCalendar();
                    }
                    else if (c3a82f5805539502ddfa922307d2aba27.ToLower().EndsWith(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(9307)) || c3a82f5805539502ddfa922307d2aba27.ToLower().EndsWith(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(61940)) || c3a82f5805539502ddfa922307d2aba27.ToLower().EndsWith(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(61959)) || ca10e62d5117eb41031f6d852bef0a571 == 3)
                    {
                        MakeContactDatatable();
                    }
                    else
                    {
                        ShowInboxData();
                        c50db7257ffc46da374f5783385d96206.Enabled = true;
                    }
                    ce97059497c20f0d713fb4876648552ca.Text = "";
                    c7bff8b91cfa7a873598ae65289d94d31.Enabled = true;
                    ced837fa946862bdc179fa729dd047c66.RunWorkerAsync();
                }
            }
            catch
            {
            }
        }

        public void MakeContactDatatable()
        {
            try
            {
                c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774));
                ColumnHeader columnHeader = c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59406), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59406));
                ColumnHeader columnHeader2 = c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62820), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62820));
                ColumnHeader columnHeader3 = c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62839), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62839));
                c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62850), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62850));
                ColumnHeader columnHeader4 = c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62865), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62865));
                ColumnHeader columnHeader5 = c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62882), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62882));
                ColumnHeader columnHeader6 = c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62911), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62911));
                c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62942), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62942));
                ColumnHeader columnHeader7 = c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62973), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62973));
                c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62996), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62996));
                ColumnHeader columnHeader8 = c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(63023), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(63023));
                ColumnHeader columnHeader9 = c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62130), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62130));

                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[0].Width = 40;
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[1].Width = 50;
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[2].Width = 260;
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[3].Width = 200;
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[4].Width = 260;
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[5].Width = 260;
            }
            catch
            {
            }
        }

        public void ShowCalendar()
        {
            try
            {
                ColumnHeader columnHeader = c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774));
                ColumnHeader columnHeader2 = c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59406), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59406));
                c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(63050), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(63050));
                ColumnHeader columnHeader3 = c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(33490), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(33490));
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[0].Width = 40;
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[1].Width = 50;
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[2].Width = 250;
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[3].Width = 1200;
            }
            catch
            {
            }
        }

        public void ShowInboxData()
        {
            try
            {
                c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774));
                c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59406), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59406));
                ColumnHeader columnHeader = c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59413), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59413));
                ColumnHeader columnHeader2 = c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(33923), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(33923));
                c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(40394), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(40394));
                ColumnHeader columnHeader3 = c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(33490), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(33490));
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[0].Width = 40;
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[1].Width = 50;
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[2].Width = 150;
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[3].Width = 120;
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[4].Width = 120;
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[5].Width = 400;
            }
            catch
            {
            }
        }

        public void ShowTasks()
        {
            try
            {
                c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774));
                ColumnHeader columnHeader = c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59406), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(59406));
                ColumnHeader columnHeader2 = c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(63059), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(63059));
                ColumnHeader columnHeader3 = c0080a5b3642f89cb1fa8029f73e49008.Columns.Add(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(33490), ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(33490));
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[0].Width = 40;
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[1].Width = 50;
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[2].Width = 200;
                this.c0080a5b3642f89cb1fa8029f73e49008.Columns[3].Width = 1400;
            }
            catch
            {
            }
        }

        private void OnOpenLink(object sender, EventArgs e)
        {
            Process process = Process.Start(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(4864));
        }

        private void OnOpenLinkFromMenu(object sender, EventArgs e)
        {
            Process process = Process.Start(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(4864));
        }

        private void OnSelectSourceFolder(object sender, EventArgs e)
        {
            try
            {
                cc4119ac621a6009cf3408f060df6bd18.Clear();
                c3ff02553aa8b10a8466e973c9128f1e2.Visible = false;
                FolderSelect.FolderSelectDialog folderSelectDialog = new FolderSelect.FolderSelectDialog();
                if (folderSelectDialog.ShowDialog(Handle))
                {
                    c0080a5b3642f89cb1fa8029f73e49008.Clear();
                    ca0459cce326036f85418456ef6736bca.Visible = true;
                    cc91f8946371d00458ebd646d7c397f94 = false;
                    ca816fed14b78ed2321e2beb8ba3d3b16 = false;
                    c3ff02553aa8b10a8466e973c9128f1e2.Visible = false;
                    c5f10f23420f6f962b33580dd30680076.Nodes.Clear();
                    c266065cd5f0c0cb7fcfd8dbf0158de2e = folderSelectDialog.FileName;
                    caff3513852f0c31cbf9ed38592da61bd.Visible = true;
                    c7bff8b91cfa7a873598ae65289d94d31.Enabled = true;
                    cdc53d4752992ac3d839c2bbd93524c94 = false;
                    cde7bf6847fbc3cd7889a9635b0f9f07c.RunWorkerAsync();
                }
            }
            catch
            {
                ca0459cce326036f85418456ef6736bca.Visible = false;
            }
        }

        private void OnOpenLinkFromButton(object sender, EventArgs e)
        {
            Process process = Process.Start(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(4864));
        }

        private void OnRunExternalTool(object sender, EventArgs e)
        {
            try
            {
                string toolPath = c1a95d80bab5e888e67dbf2be99453132 + ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5446) + ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(52210);
                if (File.Exists(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(52210)))
                {
                    c0963e93a169f8ce7c87165974ad2f496 = true;
                    Process process = Process.Start(ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(52210), cd04a7661e939c92ab8cb3dc4ece86be6);
                    process.WaitForExit();
                    bool result = c11597b6b740597e22039830515f150a2();
                }
                else if (File.Exists(toolPath))
                {
                    c0963e93a169f8ce7c87165974ad2f496 = true;
                    Process process2 = Process.Start(toolPath, cd04a7661e939c92ab8cb3dc4ece86be6);
                    process2.WaitForExit();
                    c11597b6b740597e22039830515f150a2();
                }
            }
            catch
            {
            }
        }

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
