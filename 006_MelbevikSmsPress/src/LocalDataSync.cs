/*
 * Polls the database to refresh the UI when data changes. run calls both checks every 5 seconds
 * until App.inexit is set. DoSync runs a query registered through UpdateData, which returns a
 * stamp and a count, and executes the registered ICmd when either one moves. DoFolderSync sends
 * the last seen rowversion values to get_timestamps. When any new value comes back, it rebuilds
 * the folder and contact trees and restores the expanded nodes and the selection. The static
 * instance localdatasync is the Monitor lock shared by UpdateData and DoSync.
 */
using System;
using System.Threading;
using System.Data;
using System.Windows.Forms;
namespace Melbevik.SmsPress
{
	public class LocalDataSync
	{
		/// <summary>
		/// Query registered by UpdateData; DoSync expects it to return a stamp in column 0 and a
		/// count in column 1.
		/// </summary>
		string sql;
		/// <summary>
		/// Stamp and count from the previous DoSync read, used to detect changes.
		/// </summary>
		DateTime lastStamp;
		int lastCount;
		ICmd cmdObj;		
		public static LocalDataSync localdatasync = new LocalDataSync();
		/// <summary>
		/// Set while the registered state is in use. Monitor is re-entrant, so this flag is what
		/// stops a nested DoSync on the same thread.
		/// </summary>
		bool lk;

		string foldersql = "exec GetFolderGroupUpdates";
		string foldercntsql = "exec GetFolderGroupContentCount";
		DateTime lastFolderStamp = DateTime.MinValue;
		DateTime lastGroupStamp = DateTime.MinValue;
		int lastFolderCount = 0;
		int lastGroupCount = 0;
		int lastMessageCount = 0;
		int lastContactCount = 0;

		DataTable lastFolderDtbl ;
		
		/// <summary>
		/// Last rowversion values returned by get_timestamps, passed back on every call and
		/// replaced when a non-null column arrives.
		/// </summary>
		byte[] folderstamp = new byte[8];
		byte[] messagestamp = new byte[8];
		byte[] groupstamp = new byte[8];
		byte[] contactstamp = new byte[8];
		
		public LocalDataSync()
		{
		}

		//Funcs as invoked by UI threads
		public void UpdateData(string Sql,ICmd Cmd) 
		{
			while(!Monitor.TryEnter(localdatasync));
			// Spins on TryEnter until the lock is free, so the new query and command are never
			// swapped in while DoSync is using them.
			lk = true;
			sql = Sql;
			cmdObj = Cmd;
			lastStamp = DateTime.MinValue; //To force update in the next sync operation
			lastCount = -1;
			lk = false;			
			Monitor.Exit(localdatasync);
		}

		/// <summary>
		/// The consistency check to be invoked when the UI's local cache needs updation.
		/// </summary>
		public void DoSync()
		{
			// TryEnter without waiting: if UpdateData holds the lock, this poll is skipped rather
			// than blocking.
			if(Monitor.TryEnter(localdatasync))
			{
				if(!lk)
				{
					lk = true;
					// With nothing registered, the poll does nothing.
					if(sql != null && sql != "" && cmdObj != null)
					{
						System.Data.IDbConnection dbConn = null;
						DatabaseManager dbManager = DatabaseManager.Instance;
						try
						{
							dbConn = dbManager.CreateDbConnection();
							
							System.Data.IDbCommand dbCmd = dbManager.CreateCommand();
							dbCmd.CommandText = sql;
							dbCmd.Connection = dbConn;
							System.Data.IDataReader dbReader = dbCmd.ExecuteReader();
							DateTime serverStamp;
							int serverCount;
							try
							{
								// If the query returns no row, reading the columns throws. The
								// empty catch below skips this cycle.
								dbReader.Read();
								serverStamp = Convert.ToDateTime(dbReader[0]);
								serverCount = Convert.ToInt32(dbReader[1]);
							}
							finally
							{
								dbReader.Close();
								dbReader.Dispose();
							}
			
							// The first read after UpdateData only records a baseline. The
							// comparison below then sees no change, so the command runs only when
							// stamp or count later moves.
							if(lastStamp == DateTime.MinValue || lastCount == -1)
							{
								lastStamp = serverStamp;
								lastCount = serverCount;
							}
			
							// The count is compared as well as the stamp, because a lower count
							// can appear with no newer stamp.
							if(serverStamp > lastStamp || lastCount != serverCount)
							{
								lastStamp = serverStamp;
								lastCount = serverCount;
								cmdObj.Execute();
							}
						}
						catch(Exception){}
						finally
						{
							// Closes the connection even when the query or the command threw.
							dbManager.CloseDbConnection(dbConn);
						}
					}
					lk = false;
				}
				Monitor.Exit(localdatasync);
			}
		}
		public void DoFolderSync()
		{
			// Uses its own SqlConnection built from DatabaseManager's connection string, closed by
			// CloseDbConnection in the finally block.
			System.Data.SqlClient.SqlConnection localConn = new System.Data.SqlClient.SqlConnection(DatabaseManager.Instance.ConnectionString);
			DatabaseManager dbManager = DatabaseManager.Instance;
			try
			{
				//Open the local connection
				localConn.Open();
				
				System.Data.SqlClient.SqlCommand sqlCmd = new System.Data.SqlClient.SqlCommand();
				sqlCmd.Connection = localConn;
				sqlCmd.CommandType = CommandType.StoredProcedure;
				sqlCmd.CommandText = "get_timestamps";
				// The four last-known stamps go in as 8-byte timestamp parameters.
				sqlCmd.Parameters.Add("@fstamp", SqlDbType.Timestamp,8);
				sqlCmd.Parameters["@fstamp"].Value = folderstamp;
				sqlCmd.Parameters.Add("@mstamp", SqlDbType.Timestamp,8);
				sqlCmd.Parameters["@mstamp"].Value = messagestamp;
				sqlCmd.Parameters.Add("@cstamp", SqlDbType.Timestamp,8);
				sqlCmd.Parameters["@cstamp"].Value = contactstamp;
				sqlCmd.Parameters.Add("@gstamp", SqlDbType.Timestamp,8);
				sqlCmd.Parameters["@gstamp"].Value = groupstamp;

				System.Data.IDataReader sqlReader = sqlCmd.ExecuteReader();
				// Any new stamp sets nchanges, which reloads the main tree. Only contact or group
				// stamps set ccodechanges, which also refreshes the address-book tree.
				bool nchanges = false;
				bool ccodechanges = false;
				try
				{
					if(sqlReader.Read())
					{
						if(!Convert.IsDBNull(sqlReader["folderstamp"]))
						{
							folderstamp = (byte[]) sqlReader["folderstamp"];
							nchanges = true;
						}
						if(!Convert.IsDBNull(sqlReader["messagestamp"]))
						{
							messagestamp = (byte[]) sqlReader["messagestamp"];
							nchanges = true;
						}
						if(!Convert.IsDBNull(sqlReader["contactstamp"]))
						{
							contactstamp = (byte[]) sqlReader["contactstamp"];
							nchanges = true;
							ccodechanges = true;

						}
						if(!Convert.IsDBNull(sqlReader["groupstamp"]))
						{
							groupstamp = (byte[]) sqlReader["groupstamp"];
							nchanges = true;
							ccodechanges = true;
						}
					}
				}
				finally
				{
					sqlReader.Close();
					sqlReader.Dispose();
				}

				if ( nchanges )
				{
					// The selected node's kind is recorded first because LoadAllFolders rebuilds
					// the nodes. The selection must then be found again by Tag. For a folder,
					// selectedIndex keeps the parent folder type as a fallback.
					TreeNode selectedNode = App.Instance.SmsPressForm.foldersTreeView.SelectedNode;
					string parentnodetype = "";
					int selectedIndex = 0;
					if (selectedNode != null && selectedNode.GetType() == typeof(FolderTreeNode))
					{
						parentnodetype = "folder";
						selectedIndex = FolderManager.Instance.GetParentFolderType(((FolderTreeNode)selectedNode).Folder);
					}
					else if(selectedNode != null && selectedNode.GetType() == typeof(StatusNode))
					{
						parentnodetype = "status";
					}
					else
					{
						parentnodetype = "contact";
					}
					StateManager sm = new StateManager(App.Instance.SmsPressForm);
					sm.getOpenNodes ( App.Instance.SmsPressForm.foldersTreeView.Nodes[0].Nodes[0], "status" );        
					sm.getOpenNodes ( App.Instance.SmsPressForm.foldersTreeView.Nodes[0].Nodes[1], "folder" );        
					sm.getOpenNodes ( App.Instance.SmsPressForm.foldersTreeView.Nodes[0].Nodes[2], "contact" );        
					FolderManager.Instance.LoadAllFolders();                					

					if(selectedNode != null && parentnodetype == "folder")
					{
						SelectNode(App.Instance.SmsPressForm.foldersTreeView, App.Instance.SmsPressForm.foldersTreeView.Nodes[0], selectedNode.Tag.ToString());
					}

					// Contacts are reloaded after the folders, so the contact selection below is
					// restored against the new contact nodes.
					App.Instance.SmsPressForm.LoadContactNode();
					
					if(selectedNode != null && parentnodetype == "contact")
					{
						SelectNode(App.Instance.SmsPressForm.foldersTreeView, App.Instance.SmsPressForm.foldersTreeView.Nodes[0].Nodes[2], selectedNode.Tag.ToString());
					}

					if(selectedNode != null && parentnodetype == "status")
					{
						SelectNode(App.Instance.SmsPressForm.foldersTreeView, App.Instance.SmsPressForm.foldersTreeView.Nodes[0].Nodes[0], selectedNode.Tag.ToString());
					}

					// If no node with the old Tag was found, a lost contact selects the folder
					// root and a lost status selects the status root. A lost folder selects the
					// fixed folder of its former parent type.
					if(App.Instance.SmsPressForm.foldersTreeView.SelectedNode == null)
					{
						if(parentnodetype == "contact")
						{
							SelectNode(App.Instance.SmsPressForm.foldersTreeView, App.Instance.SmsPressForm.foldersTreeView.Nodes[0].Nodes[1] , App.Instance.SmsPressForm.foldersTreeView.Nodes[0].Nodes[1].Tag.ToString());
						}
						else if(parentnodetype == "status")
						{
							SelectNode(App.Instance.SmsPressForm.foldersTreeView, App.Instance.SmsPressForm.foldersTreeView.Nodes[0].Nodes[0] , App.Instance.SmsPressForm.foldersTreeView.Nodes[0].Nodes[0].Tag.ToString());
						}
						else
						{
							Folder selectFolder = FolderManager.Instance.GetFixedFolder((Folder.FolderType) selectedIndex);
							if(selectFolder != null)
								App.Instance.SmsPressForm.foldersTreeView.SelectedNode = selectFolder.Node;
						}
					}
					sm.ExpandFolders ( App.Instance.SmsPressForm.foldersTreeView.Nodes[0].Nodes[1], sm.open_folder_nodes);                
					sm.ExpandFolders ( App.Instance.SmsPressForm.foldersTreeView.Nodes[0].Nodes[2], sm.open_contact_nodes);        

					// The address book is repopulated only when it exists and is visible, and its
					// selection is restored by Tag.
					if(ccodechanges && Common.Addr != null && Common.Addr.Visible)
					{						
						selectedNode = Common.Addr.treeView1.SelectedNode;
						Common.Addr.objCTreeView.PopulateTree(Common.Addr.treeView1); 
						if(selectedNode != null)
						{
							SelectNode(Common.Addr.treeView1, Common.Addr.treeView1.Nodes[0], selectedNode.Tag.ToString());
						}
					}
				}
			}							
			catch(Exception exc)
			{
				throw exc;
			}
			finally
			{
				dbManager.CloseDbConnection(localConn);
			}
		}

		/// <summary>
		/// Depth-first search by Tag string. The search does not stop at a match, so when several
		/// nodes share a Tag the last one visited ends up selected. Every visited node needs a
		/// non-null Tag.
		/// </summary>
		private void SelectNode(TreeView tv, TreeNode SubNode, string SelectedNodeTag)
		{
			if(SubNode.Tag.ToString() == SelectedNodeTag)
			{
				tv.SelectedNode = SubNode;
				return;
			}
			if(SubNode.Nodes.Count > 0)
			{
				foreach(TreeNode tn in SubNode.Nodes)
				{
					SelectNode(tv, tn, SelectedNodeTag);
				}
			}
		}

		// Data re-identification methods
		public void CompareDtbl ( System.Data.DataTable oldDtbl, System.Data.DataTable newDtbl )
		{
			// Adds a status column to oldDtbl, so oldDtbl must not already have one. Matched rows
			// are marked M when the trimmed contentcount or name differs, and F otherwise. New
			// rows with no match are added through the TreeUpdateUtility chosen by their type.
			oldDtbl.Columns.Add ( new DataColumn("status", System.Type.GetType("System.String") ) );
			foreach(DataRow newRow in newDtbl.Rows)
			{
				TreeUpdateUtility tupdObj = TreeUpdateUtility.LoadTreeUpdateUtility ( newRow["type"].ToString() );
				// Rows match on type and id. Only the first match is compared.
				string selectSql = "type='" + newRow["type"] + "' and id=" + newRow["id"];
				DataRow[] matching_olditems = oldDtbl.Select(selectSql);
				if(matching_olditems.Length > 0)
				{
					DataRow oldRow = matching_olditems[0];
					if(oldRow["contentcount"].ToString().Trim() != newRow["contentcount"].ToString().Trim() || oldRow["name"].ToString().Trim() != newRow["name"].ToString().Trim())
					{
						tupdObj.UpdateNode(oldRow, newRow);
						oldRow["status"]="M";
					}
					else
					{
						oldRow["status"]="F";
					}
				}
				else
				{
					tupdObj.AddNode ( newRow );
				}
			}
	
	
			// Old rows still unmarked had no counterpart in newDtbl, so their nodes are deleted.
			DataRow[] deleted_olditems = oldDtbl.Select("Status is null");
			foreach(DataRow deletedrow in deleted_olditems)
			{
				TreeUpdateUtility tupdObj = TreeUpdateUtility.LoadTreeUpdateUtility ( deletedrow["type"].ToString() );
				tupdObj.DeleteNode(deletedrow);
			}			
		}


		/// <summary>
		/// An exception from DoFolderSync ends the loop and is rethrown. DoSync swallows its own
		/// failures.
		/// </summary>
		public static void run()
		{
			try
			{
				while(!App.inexit)
				{
					localdatasync.DoSync();
					localdatasync.DoFolderSync();
					System.Threading.Thread.Sleep(5000);
				}
			}
			catch(Exception exc)
			{
				throw exc;
			}
		}
	}
}
