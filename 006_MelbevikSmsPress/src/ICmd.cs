namespace Melbevik.SmsPress
{
	/// <summary>
	/// A command that can be run by itself or wrapped by CmdGetMutex.
	/// </summary>
	public interface ICmd
	{
		void Execute();
	}
}
