using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Keeps the main window's placement between runs (config key WindowState: state, left,
	/// top, width, height) and which tree nodes were expanded across a reload of the tree.
	/// </summary>
	public class StateManager
	{
		public ArrayList open_folder_nodes = new ArrayList();
		public ArrayList open_contact_nodes = new ArrayList();

		public StateManager(SmsPressForm form)
		{
			this.form = form;
		}

		public void RestoreWindowState()
		{
			string[] state = RegistryManager.Instance.GetStringValue("WindowState", "", "Window").Split(',');
			if (state.Length != 5)
				return;

			form.Bounds = new Rectangle(Convert.ToInt32(state[1]), Convert.ToInt32(state[2]),
				Convert.ToInt32(state[3]), Convert.ToInt32(state[4]));
			if (state[0] == FormWindowState.Maximized.ToString())
				form.WindowState = FormWindowState.Maximized;
		}

		public void UpdateWindowState()
		{
			if (form.WindowState == FormWindowState.Minimized)
				return;
			Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
			RegistryManager.Instance.WriteValue("WindowState", form.WindowState.ToString() + "," + bounds.Left + ","
				+ bounds.Top + "," + bounds.Width + "," + bounds.Height, "Window");
		}

		/// <summary>
		/// Adds the tags of the expanded nodes at and below node to the list of that kind.
		/// </summary>
		public void getOpenNodes(TreeNode node, string nodeKind)
		{
			ArrayList list;
			if (nodeKind == "folder")
				list = open_folder_nodes;
			else if (nodeKind == "contact")
				list = open_contact_nodes;
			else
				return;

			if (node.IsExpanded)
				list.Add(node.Tag.ToString());
			foreach (TreeNode child in node.Nodes)
				getOpenNodes(child, nodeKind);
		}

		public void ExpandFolders(TreeNode node, ArrayList openNodeTags)
		{
			if (node.Tag != null && openNodeTags.Contains(node.Tag.ToString()))
				node.Expand();
			foreach (TreeNode child in node.Nodes)
				ExpandFolders(child, openNodeTags);
		}

		private SmsPressForm form;
	}
}
