/*
 * Holds one wizard page's id, panel, heading and instructions. WizardController creates one per
 * AddPageInfo call and copies Name and Instructions to its labels each time the page is activated.
 */
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// One page of a wizard: its panel, heading and instructions.
	/// </summary>
	public class WizardPageInfo
	{
		public WizardPageInfo(int id, Panel panel, string name, string instructions)
		{
			this.id = id;
			this.panel = panel;
			this.name = name;
			this.instructions = instructions;
		}

		public int ID
		{
			get
			{
				return id;
			}
		}

		public Panel Panel
		{
			get
			{
				return panel;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		public string Instructions
		{
			get
			{
				return instructions;
			}
			// The controller reads this right after IWizard_OnPageActivated, so a change made
			// there shows at once. A change made later shows only when the page is next activated.
			set
			{
				instructions = value;
			}
		}

		private int id;
		private Panel panel;
		private string name;
		private string instructions;
	}
}
