// Stand-in for the UI library TD.SandBar (menus and toolbars), which cannot be had here.
// Bars are WinForms ToolStrips, stacked in their container by DockLine; the manager hands them its renderer.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TD.SandBar
{
	public enum ToolBarTextAlign
	{
		Right = 0,
		Underneath = 1
	}

	/// <summary>A bar of buttons. A click on a button raises ButtonClick with the button's item.</summary>
	public class ToolBar : ToolStrip
	{
		public delegate void ButtonClickEventHandler(object sender, ToolBarItemEventArgs e);

		public event ButtonClickEventHandler ButtonClick;

		private readonly ToolbarItemCollection buttons;
		private ToolBarTextAlign textAlign = ToolBarTextAlign.Underneath;
		private bool shown = true;

		public ToolBar()
		{
			buttons = new ToolbarItemCollection(this, Items);
			AutoSize = false;
			Dock = DockStyle.None;
			GripStyle = ToolStripGripStyle.Hidden;
		}

		public ToolbarItemCollection Buttons
		{
			get { return buttons; }
		}

		/// <summary>The row of the container the bar sits in.</summary>
		public int DockLine { get; set; }

		public Guid Guid { get; set; }

		/// <summary>
		/// This stub only stores Movable and Tearable (and the grip is hidden), so the bar cannot
		/// be dragged to another row or torn off into a floating window, unlike SandBar, whose bars
		/// move and tear off when these are set.
		/// </summary>
		public bool Movable { get; set; }

		public bool Tearable { get; set; }

		public ToolBarTextAlign TextAlign
		{
			get { return textAlign; }
			set
			{
				textAlign = value;
				foreach (ToolStripItem i in Items)
					SetTextAlign(i);
			}
		}

		internal bool Shown
		{
			get { return shown; }
		}

		internal void OnButtonClick(ToolBarItemEventArgs e)
		{
			if (ButtonClick != null)
				ButtonClick(this, e);
		}

		private void SetTextAlign(ToolStripItem i)
		{
			i.TextImageRelation = textAlign == ToolBarTextAlign.Right ? TextImageRelation.ImageBeforeText : TextImageRelation.ImageAboveText;
		}

		protected override void OnItemAdded(ToolStripItemEventArgs e)
		{
			SetTextAlign(e.Item);
			e.Item.ImageScaling = ToolStripItemImageScaling.None;
			base.OnItemAdded(e);
		}

		protected override void SetVisibleCore(bool value)
		{
			shown = value;
			base.SetVisibleCore(value);
			if (Parent != null)
				Parent.PerformLayout();
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			ToolBarContainer container = Parent as ToolBarContainer;
			if (container != null && container.Manager != null && container.Manager.Renderer != null)
				Renderer = container.Manager.Renderer;
		}
	}

	/// <summary>A bar of menus: each MenuBarItem opens its MenuItems.</summary>
	public class MenuBar : ToolBar
	{
	}

	/// <summary>The docked strip along one edge of the form that holds bars, one row per DockLine.</summary>
	public class ToolBarContainer : Control
	{
		public SandBarManager Manager { get; set; }

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			List<ToolBar> bars = new List<ToolBar>();
			foreach (Control c in Controls)
				if (c is ToolBar && ((ToolBar)c).Shown)
					bars.Add((ToolBar)c);
			// Stable order by DockLine: rows keep the order the bars were added in.
			bars.Sort(delegate (ToolBar a, ToolBar b)
			{
				return a.DockLine != b.DockLine ? a.DockLine.CompareTo(b.DockLine) : Controls.IndexOf(a).CompareTo(Controls.IndexOf(b));
			});
			int y = 0;
			foreach (ToolBar bar in bars)
			{
				int height = bar.GetPreferredSize(new Size(Width, 0)).Height;
				bar.SetBounds(0, y, Width, height);
				y += height;
			}
			if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
				Height = y;
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Office2003Renderer renderer = Manager == null ? null : Manager.Renderer as Office2003Renderer;
			if (renderer == null || Width == 0 || Height == 0)
			{
				base.OnPaintBackground(e);
				return;
			}
			using (Brush brush = renderer.BackgroundBrush(ClientRectangle))
				e.Graphics.FillRectangle(brush, ClientRectangle);
		}
	}

	/// <summary>Ties the form's four bar containers together and gives their bars one renderer.</summary>
	public class SandBarManager : Component
	{
		public Form OwnerForm { get; set; }

		public ToolBarContainer TopContainer { get; set; }

		public ToolBarContainer BottomContainer { get; set; }

		public ToolBarContainer LeftContainer { get; set; }

		public ToolBarContainer RightContainer { get; set; }

		internal ToolStripRenderer Renderer { get; private set; }

		public void SetActiveRenderer(ToolStripRenderer renderer)
		{
			Renderer = renderer;
			foreach (ToolBarContainer container in new ToolBarContainer[] { TopContainer, BottomContainer, LeftContainer, RightContainer })
			{
				if (container == null)
					continue;
				foreach (Control c in container.Controls)
					if (c is ToolBar)
						((ToolBar)c).Renderer = renderer;
				container.Invalidate();
			}
		}
	}

	/// <summary>Office 2003 look: toolbars in ToolBarGradientColor1 to 2, menu bars and containers in
	/// BackgroundGradientColor1 to 2, the toolbar's overflow ("actions") button in ActionsButtonColor.</summary>
	public class Office2003Renderer : ToolStripProfessionalRenderer
	{
		private readonly Colors colors;

		public Office2003Renderer() : this(new Colors())
		{
		}

		private Office2003Renderer(Colors colors) : base(colors)
		{
			this.colors = colors;
		}

		public Color BackgroundGradientColor1
		{
			get { return colors.background1; }
			set { colors.background1 = value; }
		}

		public Color BackgroundGradientColor2
		{
			get { return colors.background2; }
			set { colors.background2 = value; }
		}

		public Color ToolBarGradientColor1
		{
			get { return colors.toolBar1; }
			set { colors.toolBar1 = value; }
		}

		public Color ToolBarGradientColor2
		{
			get { return colors.toolBar2; }
			set { colors.toolBar2 = value; }
		}

		public Color ActionsButtonColor
		{
			get { return colors.actions; }
			set { colors.actions = value; }
		}

		internal Brush BackgroundBrush(Rectangle bounds)
		{
			return new LinearGradientBrush(bounds, Pick(colors.background1, SystemColors.Control), Pick(colors.background2, SystemColors.Control), LinearGradientMode.Horizontal);
		}

		protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
		{
			if (e.ToolStrip is MenuBar && e.AffectedBounds.Width > 0 && e.AffectedBounds.Height > 0)
			{
				using (Brush brush = BackgroundBrush(e.AffectedBounds))
					e.Graphics.FillRectangle(brush, e.AffectedBounds);
			}
			else
				base.OnRenderToolStripBackground(e);
		}

		private static Color Pick(Color set, Color fallback)
		{
			return set.IsEmpty ? fallback : set;
		}

		private class Colors : ProfessionalColorTable
		{
			internal Color background1, background2, toolBar1, toolBar2, actions;

			public override Color ToolStripGradientBegin
			{
				get { return Pick(toolBar1, base.ToolStripGradientBegin); }
			}

			public override Color ToolStripGradientMiddle
			{
				get { return Pick(toolBar1, base.ToolStripGradientMiddle); }
			}

			public override Color ToolStripGradientEnd
			{
				get { return Pick(toolBar2, base.ToolStripGradientEnd); }
			}

			public override Color OverflowButtonGradientBegin
			{
				get { return Pick(actions, base.OverflowButtonGradientBegin); }
			}

			public override Color OverflowButtonGradientMiddle
			{
				get { return Pick(actions, base.OverflowButtonGradientMiddle); }
			}

			public override Color OverflowButtonGradientEnd
			{
				get { return Pick(actions, base.OverflowButtonGradientEnd); }
			}
		}
	}
}
