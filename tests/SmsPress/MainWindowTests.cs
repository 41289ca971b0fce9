using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Melbevik.SmsPress;
using Xunit;

namespace Tests.SmsPress
{
    // The main window as the program's start opens it (ProgramStart), driven through its menu bar and
    // toolbar. A user names the new folder that the menu's shortcut asks for.
    [Collection("Program")]
    public class MainWindowTests
    {
        const int WM_KEYDOWN = 0x100;

        static FolderTreeNode FindFolder(TreeNodeCollection nodes, Predicate<Folder> match)
        {
            foreach (TreeNode node in nodes)
            {
                FolderTreeNode folder = node as FolderTreeNode;
                if (folder != null && match(folder.Folder))
                    return folder;
                folder = FindFolder(node.Nodes, match);
                if (folder != null)
                    return folder;
            }
            return null;
        }

        // In the program's domain, on its loaded main window.
        static void Drive(SmsPressForm main)
        {
            string name = "Shortcut " + DateTime.Now.Ticks;
            Timer user = new Timer();
            user.Interval = 100;
            user.Tick += delegate
            {
                foreach (Form form in ProgramStart.OpenForms())
                {
                    NewFolder newFolder = form as NewFolder;
                    if (newFolder != null && newFolder.tbFolderName.Text != name)
                    {
                        newFolder.tbFolderName.Text = name;
                        newFolder.BeginInvoke((MethodInvoker)ProgramStart.Button(newFolder, "OK").PerformClick);
                    }
                }
            };
            user.Start();

            // File > New > Folder by its shortcut, Ctrl+Shift+E, pressed in the folder tree on the Inbox
            main.foldersTreeView.SelectedNode = FindFolder(main.foldersTreeView.Nodes, delegate (Folder f) { return f.Type == Folder.FolderType.Inbox; });
            main.foldersTreeView.Focus();
            Message key = Message.Create(main.foldersTreeView.Handle, WM_KEYDOWN, (IntPtr)(int)(Keys.Control | Keys.Shift | Keys.E), IntPtr.Zero);
            Assert.True(main.foldersTreeView.PreProcessMessage(ref key));
            Assert.NotNull(FindFolder(main.foldersTreeView.Nodes, delegate (Folder f) { return f.Name == name; }));
            user.Stop();

            // the toolbar's Contacts button opens the address book
            Assert.Null(Common.Addr);
            ProgramStart.PressTool(main, "mainToolBar", "Contacts");
            Assert.True(Common.Addr != null && Common.Addr.Visible);
        }

        [Fact]
        public void MenuShortcutAndToolbarButtonReachTheirHandlers()
        {
            try
            {
                ProgramStart.Run(Drive);
            }
            finally
            {
                // the database stays as its schema made it for the tests after this one
                TestDatabase.Open().ExecSQLNoRec("delete from t_folder where name like 'Shortcut %'");
            }
        }
    }
}
