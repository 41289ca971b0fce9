using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Melbevik.SmsPress.MessageDispatcher
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class GetMOMessagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs 
	{
		private object[] results;
		
		internal GetMOMessagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
		base(exception, cancelled, userState)
		{
			this.results = results;
		}
		
		public UserMOMessage Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((UserMOMessage)(this.results[0]));
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class GetAutoMTMessagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;
		
		internal GetAutoMTMessagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
		: base(exception, cancelled, userState)
		{
			this.results = results;
		}
		
		public AutoMTMessage Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((AutoMTMessage)(this.results[0]));
			}
		}
	}
}
