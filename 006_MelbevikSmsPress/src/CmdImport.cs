/*
 * Command that opens the address book's import wizard when executed.
 */
namespace Melbevik.SmsPress
{
	public class CmdImport : ICmd
	{
		private frmAddressBook addressBook;
		public CmdImport(frmAddressBook AddressBook)
		{
			this.addressBook = AddressBook;
		}
		public void Execute()
		{
			this.addressBook.ShowImportWizard();
		}
	}
}
