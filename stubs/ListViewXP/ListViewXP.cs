// Stand-in for the UI library ListViewXP_Style, which cannot be had here: a ListView with the
// XP-style extended styles (full-row selection, double-buffered drawing) set by SetExStyles.
using System.Windows.Forms;

namespace ListViewXP_Style
{
	public class ListViewXP : ListView
	{
		public void SetExStyles()
		{
			FullRowSelect = true;
			DoubleBuffered = true;
		}
	}
}
