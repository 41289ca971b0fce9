/*
 * The paging bar docked under the address book's contact list. SetData takes the whole, already
 * sorted list of recipient rows and shows one page of it in lstView, with the list's column
 * headers rebuilt as RecipientManager builds them; the buttons move between pages. Count gives
 * the number of rows held on all pages, and DeleteItem drops a row from the store and the list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for ContactPager.
	/// </summary>
	public class ContactPager : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Rows shown on one page of the list.
		/// </summary>
		private const int PageSize = 1000;

		/// <summary>
		/// The list the pages are shown in; the address book sets it after InitializeComponent.
		/// </summary>
		public ListView lstView;
		private ArrayList items = new ArrayList();
		private int page = 0;

		private System.Windows.Forms.Button btnFirst;
		private System.Windows.Forms.Button btnPrevious;
		private System.Windows.Forms.Label lblPage;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnLast;
		private System.ComponentModel.Container components = null;

		public ContactPager()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			UpdateButtons();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnFirst = new System.Windows.Forms.Button();
			this.btnPrevious = new System.Windows.Forms.Button();
			this.lblPage = new System.Windows.Forms.Label();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnLast = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnFirst
			// 
			this.btnFirst.Location = new System.Drawing.Point(8, 8);
			this.btnFirst.Name = "btnFirst";
			this.btnFirst.Size = new System.Drawing.Size(32, 24);
			this.btnFirst.TabIndex = 0;
			this.btnFirst.Text = "|<";
			this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
			// 
			// btnPrevious
			// 
			this.btnPrevious.Location = new System.Drawing.Point(44, 8);
			this.btnPrevious.Name = "btnPrevious";
			this.btnPrevious.Size = new System.Drawing.Size(32, 24);
			this.btnPrevious.TabIndex = 1;
			this.btnPrevious.Text = "<";
			this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
			// 
			// lblPage
			// 
			this.lblPage.Location = new System.Drawing.Point(84, 12);
			this.lblPage.Name = "lblPage";
			this.lblPage.Size = new System.Drawing.Size(240, 16);
			this.lblPage.TabIndex = 2;
			this.lblPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(332, 8);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(32, 24);
			this.btnNext.TabIndex = 3;
			this.btnNext.Text = ">";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnLast
			// 
			this.btnLast.Location = new System.Drawing.Point(368, 8);
			this.btnLast.Name = "btnLast";
			this.btnLast.Size = new System.Drawing.Size(32, 24);
			this.btnLast.TabIndex = 4;
			this.btnLast.Text = ">|";
			this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
			// 
			// ContactPager
			// 
			this.Controls.Add(this.btnLast);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.lblPage);
			this.Controls.Add(this.btnPrevious);
			this.Controls.Add(this.btnFirst);
			this.Name = "ContactPager";
			this.Size = new System.Drawing.Size(620, 40);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Takes the list of recipient rows (RecipientListViewItem) and shows its first page.
		/// </summary>
		public void SetData(ArrayList recipients)
		{
			items = recipients;
			page = 0;
			ShowPage();
		}

		/// <summary>
		/// The number of rows held on all pages, not only the ones on screen.
		/// </summary>
		public int Count()
		{
			return items.Count;
		}

		/// <summary>
		/// Drops a deleted row from the store and from the list. When the last row of the last
		/// page goes, the page before is shown.
		/// </summary>
		public void DeleteItem(ListViewItem item)
		{
			items.Remove(item);
			if (item.ListView != null)
				item.Remove();
			if (page >= PageCount)
			{
				page = PageCount - 1;
				ShowPage();
			}
			else
			{
				UpdateButtons();
			}
		}

		/// <summary>
		/// Shows the current page again once its callers have deleted rows through DeleteItem, so
		/// that rows of the pages after it move up.
		/// </summary>
		public override void Refresh()
		{
			ShowPage();
			base.Refresh();
		}

		private int PageCount
		{
			get
			{
				return Math.Max(1, (items.Count + PageSize - 1) / PageSize);
			}
		}

		/// <summary>
		/// Fills lstView with the current page. Clear also drops the columns, so the headers are
		/// built again, which picks up renamed custom fields.
		/// </summary>
		private void ShowPage()
		{
			if (lstView == null)
				return;
			int first = page * PageSize;
			int count = Math.Min(PageSize, items.Count - first);
			ListViewItem[] rows = new ListViewItem[Math.Max(0, count)];
			if (count > 0)
				items.CopyTo(first, rows, 0, count);

			IComparer sorter = lstView.ListViewItemSorter;
			lstView.ListViewItemSorter = null;
			lstView.BeginUpdate();
			lstView.Clear();
			new RecipientManager(this.FindForm(), lstView).AddListViewColumnHeaders();
			lstView.Items.AddRange(rows);
			lstView.EndUpdate();
			lstView.ListViewItemSorter = sorter;
			UpdateButtons();
		}

		private void UpdateButtons()
		{
			int first = page * PageSize;
			int last = Math.Min(first + PageSize, items.Count);
			if (items.Count == 0)
				lblPage.Text = "No contacts";
			else
				lblPage.Text = "Contacts " + (first + 1) + " - " + last + " of " + items.Count;
			btnFirst.Enabled = page > 0;
			btnPrevious.Enabled = page > 0;
			btnNext.Enabled = page < PageCount - 1;
			btnLast.Enabled = page < PageCount - 1;
		}

		private void btnFirst_Click(object sender, System.EventArgs e)
		{
			page = 0;
			ShowPage();
		}

		private void btnPrevious_Click(object sender, System.EventArgs e)
		{
			if (page > 0)
				page--;
			ShowPage();
		}

		private void btnNext_Click(object sender, System.EventArgs e)
		{
			if (page < PageCount - 1)
				page++;
			ShowPage();
		}

		private void btnLast_Click(object sender, System.EventArgs e)
		{
			page = PageCount - 1;
			ShowPage();
		}
	}
}
