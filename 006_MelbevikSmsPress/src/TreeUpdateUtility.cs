using System;
using System.Windows.Forms;
using System.Data;

namespace Melbevik.SmsPress
{
	public abstract class TreeUpdateUtility
	{
		protected delegate void UpdateNodeDelegate(DataRow oldrow,DataRow newrow);
		protected delegate void AddNodeDelegate(DataRow newrow);
		protected delegate void DeleteNodeDelegate(DataRow oldrow);
		
		/// <summary>
		/// This utility function is to create a new Node. 
		/// </summary>
		public abstract void AddNode(DataRow newrow);
		
		/// <summary>
		/// This utility function is to update an exisiting Node. 
		/// </summary>
		public abstract void UpdateNode(DataRow oldrow, DataRow newrow);
		
		public static TreeUpdateUtility LoadTreeUpdateUtility(string nodetype)
		{
			if(nodetype.ToString().Trim() == "group")
			{
				return new TreeGroupUpdateUtility();
			}
			else
			{

				return new TreeFolderUpdateUtility();
			}	
		}

		public abstract void DeleteNode(System.Data.DataRow oldrow);
	}
}
