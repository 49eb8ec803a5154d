using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Mapi;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        private delegate void setControlTextCallback();
        private delegate void UpdateProgressBarDelegate(int progressValue);
        private delegate void _TextGroupMessage(string str);

        public class TopMostMessageBox : QuadeRio.TopMostMessageBox
        {
        }

        // Registration and edition; b_unlocked is never set, so only a registration ends demo mode.
        private bool b_demo, b_pro, b_ext, b_verify_license = true, b_register_mode, b_unlocked, b_running;
        private string s_reg_key, s_install_path = AppDomain.CurrentDomain.BaseDirectory, s_url_options, s_wiz_name, s_wiz_title;
        private string s_out_path = string.Empty;

        // The chosen source and the tree node being loaded.
        private string sourceFolderPath;
        private bool ca816fed14b78ed2321e2beb8ba3d3b16, cdc53d4752992ac3d839c2bbd93524c94, externalToolStarted;
        private TreeNode loadedNode;
        private List<string> nodePathNames = new List<string>();
        private string resultFilePath;

        // The folder being listed: folder mode or an archive, its path and its kind (the node's image).
        private bool openedFromFolder, tasksLoaded, stopRequested, bAbort, _CancelProcess;
        private string selectedFolder = string.Empty, sourceFilePath = string.Empty;
        private int folderType, iTotalCalendars;
        private string sNLSFDirPath = string.Empty, _sWzTempDir = string.Empty, txFolPath = string.Empty;

        // The listed items: file of each row, its serial, the tasks by row and the attachments shown.
        private List<string> arrSortedItems = new List<string>();
        private List<int> sortedsrl = new List<int>();
        private List<MapiTask> arrTempMsgs = new List<MapiTask>();
        private List<MapiAttachment> listedAttachments = new List<MapiAttachment>();
        private string lastItemAtt;

        /// <summary>Scan worker: builds the tree of the chosen source off the UI thread. Archives found
        /// under the source are opened as archives, each its own top node; a source without any is
        /// opened as a folder.</summary>
        private void ScanSourceFolder(object sender, DoWorkEventArgs e)
        {
            string source = sourceFolderPath;
            string[] archives = Directory.GetFiles(source, "*", SearchOption.AllDirectories).Where(IsArchive).OrderBy(f => f).ToArray();
            openedFromFolder = archives.Length == 0;
            e.Result = openedFromFolder ? new[] { ScanFolder(source, source) } : archives.Select(ScanArchive).ToArray();
        }

        private static bool IsArchive(string path)
        {
            return new[] { ".zip", ".tar", ".tgz", ".gz", ".rar" }.Contains(Path.GetExtension(path).ToLowerInvariant());
        }

        /// <summary>The node image a folder gets from the files in it: 2 (18 inside an archive) for
        /// calendars, 3 for contacts, 1 for mail.</summary>
        private static int FolderImage(IEnumerable<string> fileNames, bool inArchive)
        {
            if (fileNames.Any(f => f.EndsWith(".ics", StringComparison.OrdinalIgnoreCase)))
                return inArchive ? 18 : 2;
            return fileNames.Any(f => f.EndsWith(".vcf", StringComparison.OrdinalIgnoreCase)) ? 3 : 1;
        }

        /// <summary>A folder node with its subfolders and its MBOX files.</summary>
        private static TreeNode ScanFolder(string path, string name)
        {
            string[] files = Directory.GetFiles(path).OrderBy(f => f).ToArray();
            TreeNode node = new TreeNode(name) { Name = name, ImageIndex = FolderImage(files, false) };
            foreach (string directory in Directory.GetDirectories(path).OrderBy(d => d))
                node.Nodes.Add(ScanFolder(directory, Path.GetFileName(directory)));
            foreach (string file in files.Where(f => new[] { ".mbox", ".mbx" }.Contains(Path.GetExtension(f).ToLowerInvariant())))
                node.Nodes.Add(new TreeNode(Path.GetFileName(file)) { Name = Path.GetFileName(file), ImageIndex = 1 });
            return node;
        }

        /// <summary>An archive node named by the archive's path, with the folders its entries lie in.</summary>
        private static TreeNode ScanArchive(string path)
        {
            TreeNode root = new TreeNode(path) { Name = path, ImageIndex = 1 };
            List<string> keys = new List<string>();
            try
            {
                using (Stream stream = File.OpenRead(path))
                using (SharpCompress.Readers.IReader reader = SharpCompress.Readers.ReaderFactory.Open(stream))
                    while (reader.MoveToNextEntry())
                        if (!reader.Entry.IsDirectory)
                            keys.Add(reader.Entry.Key);
            }
            catch
            {
            }
            foreach (IGrouping<string, string> folder in keys.Where(k => k.LastIndexOf('/') > 0).GroupBy(k => k.Substring(0, k.LastIndexOf('/'))))
            {
                TreeNode node = root;
                foreach (string segment in folder.Key.Split('/'))
                    node = node.Nodes[segment] ?? node.Nodes.Add(segment, segment);
                node.ImageIndex = FolderImage(folder, true);
            }
            return root;
        }

        private void ShowScannedFolders(object sender, RunWorkerCompletedEventArgs e)
        {
            progressBarScan.Visible = false;
            lblScanning.Visible = false;
            TreeNode[] nodes = e.Error == null ? (TreeNode[])e.Result : new TreeNode[0];
            lblNoFoldersFound.Visible = nodes.All(n => n.Nodes.Count == 0);
            tvFolders.Nodes.AddRange(nodes);
            tvFolders.ExpandAll();
            // LoadSelectedFolder opens nodes only once a store path is known.
            sourceFilePath = sourceFolderPath;
        }

        /// <summary>Start (0) or end (-1) of a folder load: the running state and its status text.</summary>
        private void SetLoadingStatus(string text, int state)
        {
            if (lvItems.InvokeRequired)
            {
                Invoke(new Action<string, int>(SetLoadingStatus), text, state);
                return;
            }
            b_running = state != -1;
            buttonCancel.Visible = b_running;
            progressBar.Visible = b_running;
            UpdateGroupMessage(text);
        }

        private void OnCancelLoading(object sender, EventArgs e)
        {
            stopRequested = true;
            bAbort = true;
            _CancelProcess = true;
        }

        private void OnRegister(object sender, EventArgs e)
        {
            b_register_mode = true;
            CheckRegistration();
        }

        /// <summary>Reads an archived calendar entry's header: 8 when it is one, with the path of the
        /// folder its attachments belong to.</summary>
        private int GetInfoAboutIcalendars(string path, ref string dirPath)
        {
            string subject = string.Empty, from = string.Empty;
            return ParseTaskFile(path, ref subject, ref dirPath, ref from, arrTempMsgs.Count);
        }

        /// <summary>Whether the file handed to the external tool is there once the tool has run.</summary>
        private bool ResultFileExists()
        {
            return File.Exists(resultFilePath);
        }

        /// <summary>Hands the checked source items and the Wizard's state to a new conversion window.</summary>
        private void OnConvertChecked(object sender, EventArgs e)
        {
            List<string> paths = GetCheckedNodePaths(tvFolders.Nodes);
            frmMainControl form = new frmMainControl
            {
                WizardForm = this,
                ListSelectedPath = paths,
                strSourceDirectory = sourceFolderPath,
                blDemo = b_demo,
                blProfessionalEd = b_pro,
                blEnterpriseEd = b_ext,
                strApplicationTitle = s_wiz_title,
                strMessageBoxCaption = s_wiz_name,
                strInstallationPath = s_install_path,
            };
            string[] files = paths.Where(File.Exists).ToArray();
            form.srcMboxFiles.AddRange(files);
            // The source users, for mapping: each file's first folder under the source.
            form.MdaemonUsers.AddRange(files.Select(f => f.Substring(sourceFolderPath.Length + 1).Split('\\')[0]).Distinct());
            form.Text = s_wiz_title;
            form.Show();
        }
    }
}
