using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Melbevik.SmsPress;
using Xunit;

namespace Tests.SmsPress
{
    // The main window as StartApp opens it, driven through its menu bar and toolbar. A user plays
    // the dialogs it opens: leaves the activation wizard that Load shows an unactivated user
    // (answering Yes to "Are you sure?"), and names a new folder.
    public class MainWindowTests
    {
        const int WM_KEYDOWN = 0x100;

        static Control Find(Control parent, string name)
        {
            foreach (Control child in parent.Controls)
            {
                if (child.Name == name)
                    return child;
                Control found = Find(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        static Button Button(Control parent, string text)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is Button && child.Text.Replace("&", "") == text)
                    return (Button)child;
                Button found = Button(child, text);
                if (found != null)
                    return found;
            }
            return null;
        }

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

        [Fact]
        public void MenuShortcutAndToolbarButtonReachTheirHandlers()
        {
            string name = "Shortcut " + DateTime.Now.Ticks;
            List<Form> left = new List<Form>();
            Timer user = new Timer();
            user.Interval = 100;
            user.Tick += delegate
            {
                List<Form> open = new List<Form>();
                foreach (Form form in Application.OpenForms)
                    open.Add(form);
                foreach (Form form in open)
                {
                    NewFolder newFolder = form as NewFolder;
                    if (newFolder != null && newFolder.tbFolderName.Text != name)
                    {
                        newFolder.tbFolderName.Text = name;
                        Button(newFolder, "OK").PerformClick();
                    }
                    else if (form is ProductActivationWizardDialog && !left.Contains(form))
                    {
                        left.Add(form);
                        form.Close();
                    }
                    else if (left.Count > 0 && form.Modal && Button(form, "Yes") != null)
                        Button(form, "Yes").PerformClick();
                }
            };
            user.Start();
            SmsPressForm main = new SmsPressForm();
            main.Show();

            // File > New > Folder by its shortcut, Ctrl+Shift+E, pressed in the folder tree on the Inbox
            main.foldersTreeView.SelectedNode = FindFolder(main.foldersTreeView.Nodes, delegate (Folder f) { return f.Type == Folder.FolderType.Inbox; });
            main.foldersTreeView.Focus();
            Message key = Message.Create(main.foldersTreeView.Handle, WM_KEYDOWN, (IntPtr)(int)(Keys.Control | Keys.Shift | Keys.E), IntPtr.Zero);
            Assert.True(main.foldersTreeView.PreProcessMessage(ref key));
            Assert.NotNull(FindFolder(main.foldersTreeView.Nodes, delegate (Folder f) { return f.Name == name; }));

            // the toolbar's Contacts button opens the address book
            foreach (ToolStripItem button in ((ToolStrip)Find(main, "mainToolBar")).Items)
                if (button.Text == "Contacts")
                    button.PerformClick();
            Assert.True(Common.Addr != null && Common.Addr.Visible);

            user.Stop();
            Common.Addr.Dispose();
            MessageMTSender.Instance.Terminate();
            main.Dispose();
        }
    }
}
