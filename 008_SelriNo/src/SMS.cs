/*
 * Forwards SMS sending, balance and last-message queries to the one SelriNoGateway each SMS object
 * creates, and returns the gateway's string replies unchanged.
 */
using SelriNo.beltazo;

namespace SelriNo {
	public class SMS {
		private SelriNoGateway con = new SelriNoGateway();

		public string SendSMS(string username, string password, string to, string from, string message) {
			return con.SendSMS(username, password, to, from, message);
		}
		
		public string GetBalance(string username, string password) {
			return con.GetBalance(username, password);
		}
				
		public string GetLastSMS(string username, string password) {
			return con.GetLastSMS(username, password);
		}

	}

}
