/*
 * Runs another command while holding a named database mutex, and records whether it ran in the
 * public result field. When App.nw is false, no lock is requested: the command runs directly, and
 * FreeMutex is still called afterwards. An exception is either rethrown or shown to the user as a
 * message box, depending on the reThrowError flag.
 */
using System;

namespace Melbevik.SmsPress
{
	public class CmdGetMutex : ICmd
	{
		ICmd Cmd = null;
		private string mutexName = "";
		private string mutexKey = "";
		private bool showModal = false;
		private string message = "";
		private bool reThrowError = true;
            private int TimeOut = 600;

		public  bool result = false;


		/// <summary>
		/// A null name or message keeps the empty-string default. This overload leaves reThrowError
		/// at true.
		/// </summary>
		public  CmdGetMutex(string MutexName, string mutexKey, bool ShowModal, string Message, ICmd varCmd, int timeout_interval)
		{
			if (MutexName != null)
				this.mutexName = MutexName;

			if (Message != null) 
				this.message = Message;
			this.showModal = ShowModal;
			this.mutexKey = mutexKey;
			this.Cmd = varCmd;
                this.TimeOut = timeout_interval;
		}

		



		public  CmdGetMutex(string MutexName, string mutexKey, bool ShowModal, string Message, ICmd varCmd, bool ReThrowError, int timeout_interval)
		{
			this.reThrowError = ReThrowError;
			
			if (MutexName != null)
				this.mutexName = MutexName;
			
			if (Message != null) 
				this.message = Message;
			
				this.mutexKey =mutexKey ;
			this.showModal = ShowModal;
			this.Cmd = varCmd;
                this.TimeOut = timeout_interval;
		}

		public void Execute()
		{
			try
			{
				// When App.nw is set, the inner command runs only if the lock call returns true
				// within TimeOut. Otherwise result is false and nothing is released.
				if(!App.nw || (App.nw && LibManageNWInternetOperation.GetMutexDBTMutexWithModalMessage(DatabaseManager.Instance, this.mutexName, this.mutexKey, showModal, this.message,TimeOut)))
				{
					try
					{
						if (this.Cmd != null)
							this.Cmd.Execute();
					}
					finally
					{
						// The finally block releases the mutex even when the inner command throws.
						LibManageNWInternetOperation.FreeMutex(DatabaseManager.Instance, this.mutexName ,this.mutexKey); 
						result = true; 
					}
				}
				else
					result = false;
			}
			catch(Exception ex)
			{
				// If the inner command throws, the finally block first sets result to true and
				// this line then sets it back to false.
				result = false;
				if (this.reThrowError)
					throw (ex); 
				else
                    System.Windows.Forms.MessageBox.Show("Error : "+ex.Message +" occurred. Operation was not completed");
			}
		}
	}
}
