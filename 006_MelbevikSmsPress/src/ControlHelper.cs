using System;
using System.Collections;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	public class ControlHelper
	{
		public ControlHelper()
		{
		}
		
		// Gets controls with namepart as part of their name and typename same as TypeName.
		public static ArrayList GetControlsWithNameAndType(Control.ControlCollection Controls, 
			string NamePart, string TypeName)
		{
			ArrayList list = new ArrayList();
			foreach (Control cont in Controls)
			{
				if (StringHelper.IfExists(cont.Name, NamePart, false) && 
					String.Compare(cont.GetType().Name, TypeName, true) == 0)
				{
					list.Add(cont);
				}
			}
			
			return list;
		}
	}
}
