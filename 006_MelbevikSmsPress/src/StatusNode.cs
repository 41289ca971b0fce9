/*
 * Tree node labelled with the given text, with the id as text in Tag and always the first image.
 * MessageCount is a plain stored number that this class does not show in the label.
 */
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for StatusNode.
	/// </summary>
	public class StatusNode : TreeNode
	{
		public StatusNode(string text, int id)
		{
			this.Text = text;
			this.Tag = id.ToString();
			this.ImageIndex = 0;
			this.SelectedImageIndex = this.ImageIndex;
		}

		public int MessageCount
		{
			get
			{
				return this.m_msgCount ;
			}

			set
			{
				this.m_msgCount = value;
			}
		}
		private int m_msgCount ;
	}
}
