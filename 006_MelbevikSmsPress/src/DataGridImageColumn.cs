/*
 * A read-only DataGrid column that shows an icon from ImgList instead of its value. The row's
 * recipient_type (1 contact, 2 group; the contact grid's query adds it) picks image
 * recipient_type-1, as RecipientListViewItem picks its image; a row without it shows image 0.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// DataGridColumnStyle drawing a recipient icon.
	/// </summary>
	public class DataGridImageColumn : DataGridColumnStyle
	{
		private ImageList imgList;

		public ImageList ImgList
		{
			get { return imgList; }
			set { imgList = value; }
		}

		private int GetImageIndex(CurrencyManager source, int rowNum)
		{
			// A row that is not a DataRowView, or that has no recipient_type value, keeps index 0.
			// A recipient_type of 2 gives 1, while 0 or less gives a negative index that Paint
			// skips.
			DataRowView row = source.List[rowNum] as DataRowView;
			int index = 0;
			if (row != null && row.Row.Table.Columns.Contains("recipient_type") && row["recipient_type"] != DBNull.Value)
				index = Convert.ToInt32(row["recipient_type"]) - 1;
			return index;
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
		{
			Paint(g, bounds, source, rowNum, false);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
		{
			// The shorter overloads paint with a white background and a black foreground.
			Paint(g, bounds, source, rowNum, Brushes.White, Brushes.Black, alignToRight);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			g.FillRectangle(backBrush, bounds);
			int index = GetImageIndex(source, rowNum);
			// With no image list, or with an index outside it, only the background is filled.
			if (imgList != null && index >= 0 && index < imgList.Images.Count)
			{
				Image image = imgList.Images[index];
				// Centres the image: in a 40-pixel-wide cell, a 16-pixel image starts at X+12.
				g.DrawImage(image, bounds.X + (bounds.Width - image.Width) / 2, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
			}
		}

		protected override Size GetPreferredSize(Graphics g, object value)
		{
			// The image size plus 4 pixels of width and 2 of height; 20 by 18 when there is no
			// list.
			return imgList != null ? new Size(imgList.ImageSize.Width + 4, imgList.ImageSize.Height + 2) : new Size(20, 18);
		}

		protected override int GetMinimumHeight()
		{
			// Passing null is fine because GetPreferredSize uses neither argument.
			return GetPreferredSize(null, null).Height;
		}

		protected override int GetPreferredHeight(Graphics g, object value)
		{
			return GetMinimumHeight();
		}

		/// <summary>
		/// An empty Edit, a Commit that returns true and an empty Abort keep the column
		/// display-only: nothing is edited, saved or undone.
		/// </summary>
		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
		}

		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			return true;
		}

		protected override void Abort(int rowNum)
		{
		}
	}
}
