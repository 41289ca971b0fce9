using System;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// This class represents a merge field. A merge field is a field that will be populated with system-dependent
	/// field data when a campaign message is sent. For example, the MF.FullName or MF.FirstName merge fields will
	/// be populated with the full name or the first name respectively based on the names stored in the database when
	/// a campaign message is sent and is individualised before being sent.
	/// </summary>
	public class MergeField
	{		
		private int id;
		private string name;
		//The friendly form of the merge field as it appears in a message.
		//For example, for the field named "FirstName", the displayRepresentation form
		//will be "MF.FirstName" and the storageRepresentation form will be "MF6"
		private string displayRepresentation;
		//The form of the merge field as it appears in the database - this representation is used
		//when messages with merge fields are stored in the database
		private string storageRepresentation;
		private bool isCustom;

		private int fieldLength;

		private MergeFieldComboBoxItem comboBoxItem;

		public int ID
		{
			get
			{
				return id;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
				InitializeDisplayRepresentation();
			}
		}

		public string DisplayRepresentation
		{
			get
			{
				return displayRepresentation;
			}
		}

		public string StorageRepresentation
		{
			get
			{
				return storageRepresentation;
			}
		}

		public bool IsCustom
		{
			get
			{
				return isCustom;
			}
		}

		public int FieldLength
		{
			get
			{
				return fieldLength;
			}
			set
			{
				fieldLength = value;
			}
		}
		
		public MergeField(System.Data.IDataReader dataReader)
		{
			this.id = Convert.ToInt32(dataReader[0]);
			this.name = dataReader.GetString(1);
			this.isCustom = Convert.ToBoolean(dataReader[2]);

			InitializeDisplayRepresentation();
			InitializeStorageRepresentation();
		}

		private void InitializeDisplayRepresentation()
		{
			displayRepresentation = MergeFieldManager.MergeFieldDisplayLeftDelimiter + name + MergeFieldManager.MergeFieldDisplayRightDelimiter;
		}

		private void InitializeStorageRepresentation()
		{
			storageRepresentation = MergeFieldManager.MergeFieldDisplayLeftDelimiter + "MF" + id.ToString() + MergeFieldManager.MergeFieldDisplayRightDelimiter;
		}

		public void AddToComboBox(System.Windows.Forms.ComboBox comboBox)
		{
			if(comboBoxItem == null)
			{
				comboBoxItem = new MergeFieldComboBoxItem(this);
			}
			comboBox.Items.Add(comboBoxItem);
		}
	}

	public class MergeFieldComboBoxItem
	{
		private MergeField mergeField;

		public MergeField MergeField
		{
			get
			{
				return mergeField;
			}
		}

		public MergeFieldComboBoxItem(MergeField mergeField)
		{
			this.mergeField = mergeField;
		}

		public override string ToString()
		{
			return mergeField.Name;
		}
	}


}
