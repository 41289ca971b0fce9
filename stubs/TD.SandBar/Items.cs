// Stand-in for the UI library TD.SandBar (menus and toolbars), which cannot be had here.
// The items the program builds in its designer code, each shown by a WinForms ToolStrip item.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandBar
{
	/// <summary>An item of a bar or menu. It is shown by a ToolStrip item, led by a separator when it begins a group.</summary>
	public class ToolbarItemBase : Component
	{
		internal readonly ToolStripItem item;
		internal readonly ToolStripSeparator separator = new ToolStripSeparator();
		internal ItemCollectionBase container;
		private bool enabled = true;
		private bool visible = true;
		private bool beginGroup;

		internal ToolbarItemBase(ToolStripItem item)
		{
			this.item = item;
			item.Tag = this;
			item.Click += delegate { OnClick(); };
			separator.Available = false;
		}

		public string Text
		{
			get { return item.Text; }
			set { item.Text = value; }
		}

		public string ToolTipText
		{
			get { return item.ToolTipText; }
			set { item.ToolTipText = value; }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; item.Enabled = value; }
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; item.Available = value; separator.Available = beginGroup && value; }
		}

		public bool BeginGroup
		{
			get { return beginGroup; }
			set { beginGroup = value; separator.Available = value && visible; }
		}

		public object Tag { get; set; }

		public int ImageIndex
		{
			get { return item.ImageIndex; }
			set { item.ImageIndex = value; }
		}

		internal virtual void OnClick()
		{
		}
	}

	/// <summary>An item that can be checked; on a toolbar a button that raises the bar's ButtonClick.</summary>
	public class ButtonItemBase : ToolbarItemBase
	{
		internal ButtonItemBase(ToolStripItem item) : base(item)
		{
		}

		public bool Checked
		{
			get { return item is ToolStripButton ? ((ToolStripButton)item).Checked : ((ToolStripMenuItem)item).Checked; }
			set
			{
				if (item is ToolStripButton)
					((ToolStripButton)item).Checked = value;
				else
					((ToolStripMenuItem)item).Checked = value;
			}
		}

		internal override void OnClick()
		{
			ToolBar bar = container == null ? null : container.owner as ToolBar;
			if (bar != null)
				bar.OnButtonClick(new ToolBarItemEventArgs(this));
		}
	}

	public class ButtonItem : ButtonItemBase
	{
		public ButtonItem() : base(new ToolStripButton())
		{
		}

		/// <summary>Kept as set: the bar's image list gives its images their size.</summary>
		public Size IconSize { get; set; }
	}

	public class DropDownMenuItem : ButtonItemBase
	{
		public DropDownMenuItem() : base(new ToolStripButton())
		{
		}
	}

	/// <summary>An item that opens its MenuItems as a menu.</summary>
	public class MenuItemBase : ButtonItemBase
	{
		private readonly MenuItemCollection menuItems;

		internal MenuItemBase() : base(new MenuStripItem())
		{
			menuItems = new MenuItemCollection(this, ((ToolStripMenuItem)item).DropDownItems);
		}

		public MenuItemCollection MenuItems
		{
			get { return menuItems; }
		}

		internal override void OnClick()
		{
		}

		/// <summary>True when the item can be reached in the given window: it and the items above it
		/// are enabled and visible, and the bar that holds them is shown there.</summary>
		internal bool Reachable(Control window)
		{
			ToolbarItemBase i = this;
			while (i.Enabled && i.Visible && i.container != null)
			{
				ToolBar bar = i.container.owner as ToolBar;
				if (bar != null)
					return bar.Visible && bar.TopLevelControl == window;
				i = (ToolbarItemBase)i.container.owner;
			}
			return false;
		}
	}

	public class MenuBarItem : MenuItemBase
	{
	}

	public class MenuButtonItem : MenuItemBase
	{
		public delegate void ActivateEventHandler(object sender, EventArgs e);

		public event ActivateEventHandler Activate;

		private Icon icon;

		public Icon Icon
		{
			get { return icon; }
			set { icon = value; item.Image = value == null ? null : value.ToBitmap(); }
		}

		public Shortcut Shortcut
		{
			get { return (Shortcut)((ToolStripMenuItem)item).ShortcutKeys; }
			set
			{
				((ToolStripMenuItem)item).ShortcutKeys = (Keys)value;
				// Mono's WinForms takes note of a shortcut only as its item joins a strip: join it again.
				ToolStrip owner = item.Owner;
				if (owner != null)
				{
					int index = owner.Items.IndexOf(item);
					owner.Items.RemoveAt(index);
					owner.Items.Insert(index, item);
				}
			}
		}

		internal override void OnClick()
		{
			if (MenuItems.Count == 0 && Activate != null)
				Activate(this, EventArgs.Empty);
		}

		internal bool ProcessShortcut(Keys keyData, Control window)
		{
			if (Shortcut == Shortcut.None || keyData != (Keys)Shortcut || !Reachable(window))
				return false;
			OnClick();
			return true;
		}
	}

	/// <summary>Shows a menu item; its shortcut activates the item only while the item can be reached
	/// in the window the key was pressed in.</summary>
	internal class MenuStripItem : ToolStripMenuItem
	{
		protected override bool ProcessCmdKey(ref Message m, Keys keyData)
		{
			MenuButtonItem owner = Tag as MenuButtonItem;
			Control source = Control.FromHandle(m.HWnd);
			return owner != null && source != null && owner.ProcessShortcut(keyData, source.TopLevelControl);
		}
	}

	/// <summary>Items of a bar or menu, kept in step with the ToolStrip items that show them.</summary>
	public abstract class ItemCollectionBase : CollectionBase
	{
		internal readonly object owner;
		private readonly ToolStripItemCollection shown;

		internal ItemCollectionBase(object owner, ToolStripItemCollection shown)
		{
			this.owner = owner;
			this.shown = shown;
		}

		protected override void OnInsertComplete(int index, object value)
		{
			ToolbarItemBase i = (ToolbarItemBase)value;
			i.container = this;
			shown.Insert(Math.Min(2 * index, shown.Count), i.separator);
			shown.Insert(Math.Min(2 * index + 1, shown.Count), i.item);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			ToolbarItemBase i = (ToolbarItemBase)value;
			i.container = null;
			shown.Remove(i.separator);
			shown.Remove(i.item);
		}

		protected override void OnClear()
		{
			foreach (ToolbarItemBase i in InnerList)
				i.container = null;
		}

		protected override void OnClearComplete()
		{
			shown.Clear();
		}
	}

	public class MenuItemCollection : ItemCollectionBase
	{
		internal MenuItemCollection(MenuItemBase owner, ToolStripItemCollection shown) : base(owner, shown)
		{
		}

		public MenuButtonItem this[int index]
		{
			get { return (MenuButtonItem)List[index]; }
		}

		public int Add(MenuButtonItem item)
		{
			return List.Add(item);
		}

		public void AddRange(MenuButtonItem[] items)
		{
			foreach (MenuButtonItem item in items)
				List.Add(item);
		}
	}

	public class ToolbarItemCollection : ItemCollectionBase
	{
		internal ToolbarItemCollection(ToolBar owner, ToolStripItemCollection shown) : base(owner, shown)
		{
		}

		public ToolbarItemBase this[int index]
		{
			get { return (ToolbarItemBase)List[index]; }
		}

		public int Add(ToolbarItemBase item)
		{
			return List.Add(item);
		}

		public void AddRange(ToolbarItemBase[] items)
		{
			foreach (ToolbarItemBase item in items)
				List.Add(item);
		}

		public bool Contains(ToolbarItemBase item)
		{
			return List.Contains(item);
		}

		public void Remove(ToolbarItemBase item)
		{
			List.Remove(item);
		}
	}

	public class ToolBarItemEventArgs : EventArgs
	{
		private readonly ToolbarItemBase item;

		public ToolBarItemEventArgs(ToolbarItemBase item)
		{
			this.item = item;
		}

		public ToolbarItemBase Item
		{
			get { return item; }
		}
	}
}
