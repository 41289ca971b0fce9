/*
 * Runs the contacts window: on load it fills the list through a RecipientManager bound to the list
 * view and selects the first entry. Every menu item, toolbar button, double-click and Delete key
 * is routed into a small set of On... methods. Creating and editing share one dialog path, where a
 * null contact means create and any other contact means update. The keyboard, menu and double-click
 * routes to that path first call GetMutexValue("Import", 600) and show a message instead when it returns
 * true. Deletion and saving are left entirely to RecipientManager, so the form holds controls but
 * no contact data of its own.
 */
namespace Melbevik.SmsPress
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class AddressBookForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList toolBarImageList;
		private System.Windows.Forms.ToolBarButton newToolBarButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ListView recipientsListView;
		private System.Windows.Forms.ImageList recipientsImageList;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.ContextMenu newMenu;
		private System.Windows.Forms.MenuItem newContactNewMenuItem;
		private System.Windows.Forms.ToolBarButton deleteToolBarButton;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem newDistributionListNewMenuItem;
		private System.Windows.Forms.MenuItem newMenuItem;
		private System.Windows.Forms.MenuItem newContactMenuItem;
		private System.Windows.Forms.MenuItem newDistributionListMenuItem;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem propertiesMenuItem;
		private System.Windows.Forms.MenuItem closeMenuItem;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem fileMenuItem;
		private System.Windows.Forms.MenuItem editMenuItem;
		private System.Windows.Forms.MenuItem selectAllMenuItem;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem deleteMenuItem;
		private System.Windows.Forms.MenuItem viewMenuItem;
		private System.Windows.Forms.MenuItem toolBarMenuItem;
		private System.Windows.Forms.MenuItem helpMenuItem;
		private System.Windows.Forms.MenuItem contentsMenuItem;
		private System.Windows.Forms.MenuItem searchForHelpOnMenuItem;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem aboutMenuItem;
		private System.Windows.Forms.ToolBarButton propertiesToolBarButton;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton helpToolBarButton;
		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ImageList toolBarImageListNew;
		/// <summary>
		/// Does the loading, adding, updating and removing of recipients on behalf of the form,
		/// working against the list view handed to it at construction.
		/// </summary>
		private RecipientManager recipientManager;

		public AddressBookForm()
		{
			InitializeComponent();
			// Must come after InitializeComponent, because the manager is given recipientsListView
			// and that control does not exist until the designer code has created it.
			this.recipientManager = new RecipientManager(this, this.recipientsListView);
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}		
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AddressBookForm));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.fileMenuItem = new System.Windows.Forms.MenuItem();
			this.newMenuItem = new System.Windows.Forms.MenuItem();
			this.newContactMenuItem = new System.Windows.Forms.MenuItem();
			this.newDistributionListMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.propertiesMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.closeMenuItem = new System.Windows.Forms.MenuItem();
			this.editMenuItem = new System.Windows.Forms.MenuItem();
			this.selectAllMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.deleteMenuItem = new System.Windows.Forms.MenuItem();
			this.viewMenuItem = new System.Windows.Forms.MenuItem();
			this.toolBarMenuItem = new System.Windows.Forms.MenuItem();
			this.helpMenuItem = new System.Windows.Forms.MenuItem();
			this.contentsMenuItem = new System.Windows.Forms.MenuItem();
			this.searchForHelpOnMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.aboutMenuItem = new System.Windows.Forms.MenuItem();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.newToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.newMenu = new System.Windows.Forms.ContextMenu();
			this.newContactNewMenuItem = new System.Windows.Forms.MenuItem();
			this.newDistributionListNewMenuItem = new System.Windows.Forms.MenuItem();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.propertiesToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.deleteToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.helpToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarImageListNew = new System.Windows.Forms.ImageList(this.components);
			this.toolBarImageList = new System.Windows.Forms.ImageList(this.components);
			this.recipientsListView = new System.Windows.Forms.ListView();
			this.recipientsImageList = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.fileMenuItem,
																					 this.editMenuItem,
																					 this.viewMenuItem,
																					 this.helpMenuItem});
			// 
			// fileMenuItem
			// 
			this.fileMenuItem.Index = 0;
			this.fileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.newMenuItem,
																						 this.menuItem2,
																						 this.propertiesMenuItem,
																						 this.menuItem3,
																						 this.closeMenuItem});
			this.fileMenuItem.Text = "&File";
			// 
			// newMenuItem
			// 
			this.newMenuItem.Index = 0;
			this.newMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.newContactMenuItem,
																						this.newDistributionListMenuItem});
			this.newMenuItem.Text = "&New";
			// 
			// newContactMenuItem
			// 
			this.newContactMenuItem.Index = 0;
			this.newContactMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.newContactMenuItem.Text = "&Contact...";
			this.newContactMenuItem.Click += new System.EventHandler(this.newContactMenuItem_Click);
			// 
			// newDistributionListMenuItem
			// 
			this.newDistributionListMenuItem.Enabled = false;
			this.newDistributionListMenuItem.Index = 1;
			this.newDistributionListMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			this.newDistributionListMenuItem.Text = "Distribution &List...";
			this.newDistributionListMenuItem.Visible = false;
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "-";
			// 
			// propertiesMenuItem
			// 
			this.propertiesMenuItem.Index = 2;
			this.propertiesMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			this.propertiesMenuItem.Text = "P&roperties...";
			this.propertiesMenuItem.Click += new System.EventHandler(this.propertiesMenuItem_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 3;
			this.menuItem3.Text = "-";
			// 
			// closeMenuItem
			// 
			this.closeMenuItem.Index = 4;
			this.closeMenuItem.Shortcut = System.Windows.Forms.Shortcut.AltF4;
			this.closeMenuItem.Text = "&Close";
			this.closeMenuItem.Click += new System.EventHandler(this.closeMenuItem_Click);
			// 
			// editMenuItem
			// 
			this.editMenuItem.Index = 1;
			this.editMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.selectAllMenuItem,
																						 this.menuItem1,
																						 this.deleteMenuItem});
			this.editMenuItem.Text = "&Edit";
			// 
			// selectAllMenuItem
			// 
			this.selectAllMenuItem.Index = 0;
			this.selectAllMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.selectAllMenuItem.Text = "Select A&ll";
			this.selectAllMenuItem.Click += new System.EventHandler(this.selectAllMenuItem_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "-";
			// 
			// deleteMenuItem
			// 
			this.deleteMenuItem.Index = 2;
			this.deleteMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.deleteMenuItem.Text = "&Delete";
			this.deleteMenuItem.Click += new System.EventHandler(this.deleteMenuItem_Click);
			// 
			// viewMenuItem
			// 
			this.viewMenuItem.Index = 2;
			this.viewMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.toolBarMenuItem});
			this.viewMenuItem.Text = "&View";
			// 
			// toolBarMenuItem
			// 
			this.toolBarMenuItem.Checked = true;
			this.toolBarMenuItem.Index = 0;
			this.toolBarMenuItem.Text = "&Toolbar";
			this.toolBarMenuItem.Click += new System.EventHandler(this.toolBarMenuItem_Click);
			// 
			// helpMenuItem
			// 
			this.helpMenuItem.Index = 3;
			this.helpMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.contentsMenuItem,
																						 this.searchForHelpOnMenuItem,
																						 this.menuItem4,
																						 this.aboutMenuItem});
			this.helpMenuItem.Text = "&Help";
			// 
			// contentsMenuItem
			// 
			this.contentsMenuItem.Index = 0;
			this.contentsMenuItem.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.contentsMenuItem.Text = "&Contents...";
			this.contentsMenuItem.Click += new System.EventHandler(this.contentsMenuItem_Click);
			// 
			// searchForHelpOnMenuItem
			// 
			this.searchForHelpOnMenuItem.Index = 1;
			this.searchForHelpOnMenuItem.Text = "&Search for Help On...";
			this.searchForHelpOnMenuItem.Click += new System.EventHandler(this.searchForHelpOnMenuItem_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			this.menuItem4.Text = "-";
			// 
			// aboutMenuItem
			// 
			this.aboutMenuItem.Index = 3;
			this.aboutMenuItem.Text = "&About SMS Press...";
			this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
			// 
			// toolBar
			// 
			this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.newToolBarButton,
																					   this.toolBarButton1,
																					   this.propertiesToolBarButton,
																					   this.toolBarButton3,
																					   this.deleteToolBarButton,
																					   this.toolBarButton2,
																					   this.helpToolBarButton});
			this.toolBar.DropDownArrows = true;
			this.toolBar.ImageList = this.toolBarImageListNew;
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(434, 41);
			this.toolBar.TabIndex = 3;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.addressBookToolBar_ButtonClick);
			// 
			// newToolBarButton
			// 
			this.newToolBarButton.DropDownMenu = this.newMenu;
			this.newToolBarButton.ImageIndex = 0;
			this.newToolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.newToolBarButton.ToolTipText = "New Contact";
			// 
			// newMenu
			// 
			this.newMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.newContactNewMenuItem,
																					 this.newDistributionListNewMenuItem});
			// 
			// newContactNewMenuItem
			// 
			this.newContactNewMenuItem.Index = 0;
			this.newContactNewMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.newContactNewMenuItem.Text = "&Contact...";
			this.newContactNewMenuItem.Click += new System.EventHandler(this.newContactNewMenuItem_Click);
			// 
			// newDistributionListNewMenuItem
			// 
			this.newDistributionListNewMenuItem.Enabled = false;
			this.newDistributionListNewMenuItem.Index = 1;
			this.newDistributionListNewMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			this.newDistributionListNewMenuItem.Text = "Distribution &List...";
			this.newDistributionListNewMenuItem.Visible = false;
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// propertiesToolBarButton
			// 
			this.propertiesToolBarButton.ImageIndex = 1;
			this.propertiesToolBarButton.ToolTipText = "Edit Group";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// deleteToolBarButton
			// 
			this.deleteToolBarButton.ImageIndex = 2;
			this.deleteToolBarButton.ToolTipText = "Delete";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// helpToolBarButton
			// 
			this.helpToolBarButton.ImageIndex = 3;
			this.helpToolBarButton.ToolTipText = "SMS Press Help";
            // 
            // toolBarImageListNew
            // 
            this.toolBarImageListNew.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.toolBarImageListNew.ImageSize = new System.Drawing.Size(32, 32);
            this.toolBarImageListNew.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolBarImageListNew.ImageStream")));
            this.toolBarImageListNew.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // toolBarImageList
            // 
            this.toolBarImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.toolBarImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.toolBarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolBarImageList.ImageStream")));
            this.toolBarImageList.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // recipientsListView
            // 
            this.recipientsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recipientsListView.FullRowSelect = true;
            this.recipientsListView.HideSelection = false;
            this.recipientsListView.Location = new System.Drawing.Point(0, 41);
            this.recipientsListView.Name = "recipientsListView";
            this.recipientsListView.Size = new System.Drawing.Size(434, 322);
            this.recipientsListView.SmallImageList = this.recipientsImageList;
            this.recipientsListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.recipientsListView.TabIndex = 1;
            this.recipientsListView.View = System.Windows.Forms.View.Details;
            this.recipientsListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.recipientsListView_KeyDown);
            this.recipientsListView.DoubleClick += new System.EventHandler(this.recipientsListView_DoubleClick);
            // 
            // recipientsImageList
            // 
            this.recipientsImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.recipientsImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.recipientsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("recipientsImageList.ImageStream")));
            this.recipientsImageList.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // AddressBookForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(434, 363);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.recipientsListView,
                                                                          this.toolBar});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "AddressBookForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Contacts";
            this.Load += new System.EventHandler(this.AddressBookForm_Load);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Selecting the first item after loading gives Properties and Delete a target straight
		/// away; with Sorting set to Ascending, that item is the first by text, and an empty list
		/// is left with no selection.
		/// </summary>
		private void OnLoadRecipients()
		{
			this.recipientManager.LoadRecipients(0);
			if (this.recipientsListView.Items.Count > 0)
			{
				this.recipientsListView.Items[0].Selected = true;
			}
		}

		private void OnNewContact()
		{
			// Passing null to the dialog path is what marks the operation as a new contact rather
			// than an edit.
			if (!LibManageNWInternetOperation.GetMutexValue("Import", 600))
				OnEditContact(null);
			else
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");
		}

		private void OnEditContact()
		{
			if (!LibManageNWInternetOperation.GetMutexValue("Import", 600))
			{
				// Only the first selected item is edited, even when several are selected; with
				// nothing selected the call does nothing, without any message.
				if (this.recipientsListView.SelectedItems.Count > 0)
				{
					// The cast assumes every item in the list is a RecipientListViewItem whose
					// Recipient is a ContactRecipient.
					RecipientListViewItem item = (RecipientListViewItem)this.recipientsListView.SelectedItems[0];
					ContactRecipient contactRecipient = (ContactRecipient)item.Recipient;
					OnEditContact(contactRecipient);
				}
			}
			else
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time"); 
		}

		/// <summary>
		/// Shared by new and edit: the dialog is primed with the given contact, and only an OK
		/// result saves anything. The contact read back from dialog.ContactRecipient is then added
		/// when the argument was null, or updated otherwise.
		/// </summary>
		private void OnEditContact(ContactRecipient contactRecipient)
		{
			using (ContactPropertiesDialog dialog = new ContactPropertiesDialog())
			{
			dialog.ContactRecipient = contactRecipient;
			DialogResult dialogResult = dialog.ShowDialog(this);
			if (dialogResult == DialogResult.OK)
			{
				if (contactRecipient == null)
				{
					this.recipientManager.AddAndSaveRecipient(dialog.ContactRecipient);
				}
				else
				{
					this.recipientManager.UpdateAndSaveRecipient(dialog.ContactRecipient);
				}
			}
			}
		}

		/// <summary>
		/// Takes no arguments, so which recipients are removed is decided inside RecipientManager.
		/// </summary>
		private void OnDelete()
		{
			this.recipientManager.RemoveAndDeleteRecipients();
		}

		private void OnSelectAll()
		{
            if (this.recipientsListView.Items.Count > 0)
            {
                // BeginUpdate/EndUpdate stop the list repainting once per item while each one is
                // selected, so a long list is redrawn only once.
                this.recipientsListView.BeginUpdate();
                foreach (ListViewItem item in this.recipientsListView.Items)
                {
                    item.Selected = true;
                }
                this.recipientsListView.EndUpdate();
            }
        }

		private void OnShowToolBar(bool visible)
		{
			if (visible)
				this.toolBar.Show();
			else
				this.toolBar.Hide();
			// Keeps the View > Toolbar check mark in step with the real visibility, whichever
			// route changed it.
			this.toolBarMenuItem.Checked = visible;
		}

		public void OnHelp()
		{			

			Help.ShowHelp(this, App.Instance.HelpFilePath, HelpNavigator.TableOfContents);
		}

		public void OnSearchForHelpOn()
		{			
			Help.ShowHelp(this, App.Instance.HelpFilePath, HelpNavigator.Find,  "");
		}

		public void OnAbout()
		{
			using (Form form = new AboutDialog())
			{
				form.ShowDialog(this);
			}
		}

		#region Form Event Handlers

		private void AddressBookForm_Load(object sender, System.EventArgs e)
		{
			OnLoadRecipients();		
		}

		private void newContactMainMenuItem_Click(object sender, System.EventArgs e)
		{
			OnNewContact();
		}

		private void newContactNewMenuItem_Click(object sender, System.EventArgs e)
		{
			OnNewContact();
		}

		private void addressBookToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are matched by reference; the separator buttons match no branch and do
			// nothing.
			if (e.Button == this.newToolBarButton)
			{
				OnNewContact();
			}
			else if (e.Button == this.propertiesToolBarButton)
			{
				OnEditContact();
			}
			else if (e.Button == this.deleteToolBarButton)
			{
				OnDelete();
			}
			else if (e.Button == this.helpToolBarButton)
			{
				OnHelp();
			}						
		}

		private void recipientsListView_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click on empty space leaves no selection, so it returns before the edit route.
			if (this.recipientsListView.SelectedItems.Count == 0)
				return;
			OnEditContact();
		}

		private void deleteMainMenuItem_Click(object sender, System.EventArgs e)
		{
			OnDelete();
		}

		private void recipientsListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				// Only the Delete key is handled; every other key goes through to the list view
				// untouched.
				case Keys.Delete:
					OnDelete();
					break;
			}
		}

		private void newContactMenuItem_Click(object sender, System.EventArgs e)
		{
			OnNewContact();
		}

		private void deleteMenuItem_Click(object sender, System.EventArgs e)
		{
			OnDelete();
		}

		private void propertiesMenuItem_Click(object sender, System.EventArgs e)
		{
			OnEditContact();
		}

		private void closeMenuItem_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void selectAllMenuItem_Click(object sender, System.EventArgs e)
		{
			OnSelectAll();
		}

		private void toolBarMenuItem_Click(object sender, System.EventArgs e)
		{
			// Toggles from the toolbar's actual Visible state rather than from the menu's check
			// mark.
			OnShowToolBar(!this.toolBar.Visible);
		}

		private void contentsMenuItem_Click(object sender, System.EventArgs e)
		{
			OnHelp();
		}

		private void searchForHelpOnMenuItem_Click(object sender, System.EventArgs e)
		{
			OnSearchForHelpOn();
		}

		private void aboutMenuItem_Click(object sender, System.EventArgs e)
		{
			OnAbout();
		}
		#endregion
	}
}
