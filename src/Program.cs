using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Paravit;

namespace NorviNia
{
    internal static class Program
    {
        /// <summary>
        /// Opens the dialog on the folder given as the first argument, or on the one the user picks.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            var folder = args.Length > 0 ? args[0] : null;
            if (folder == null)
                using (var folderBrowserDialog = new FolderBrowserDialog())
                {
                    if (folderBrowserDialog.ShowDialog() != DialogResult.OK) return;
                    folder = folderBrowserDialog.SelectedPath;
                }

            Application.Run(CreateDialog(folder));
        }

        /// <summary>
        /// The dialog on a folder tree: the folder and every folder below it, all checked, root first.
        /// </summary>
        internal static ExportOffice365 CreateDialog(string folder)
        {
            folder = Path.GetFullPath(folder);
            var treeView = new TreeView {PathSeparator = Path.DirectorySeparatorChar.ToString()};
            var folderList = new List<clsFolderList>();
            AddFolder(treeView.Nodes, new DirectoryInfo(folder), folder, folderList);
            return new ExportOffice365
            {
                treeView = treeView,
                FolderList = folderList,
                SourceFolderPath = folder,
                pd = new Product {pd_title = Application.ProductName},
                SERVER = StringTable.Get(5354)
            };
        }

        private static void AddFolder(TreeNodeCollection nodes, DirectoryInfo directory, string text,
            List<clsFolderList> folderList)
        {
            var node = nodes.Add(text);
            node.Checked = true;
            folderList.Add(new clsFolderList {TreeNode = node});
            foreach (var subdirectory in directory.GetDirectories().OrderBy(d => d.Name))
                AddFolder(node.Nodes, subdirectory, subdirectory.Name, folderList);
        }
    }
}
