/*
 * Defines the application's error types for account, activation, sending and card payment
 * problems, plus a simple holder for card details. Most exceptions carry a fixed user-facing
 * message kept in a private static field and passed to the ApplicationException base, so callers
 * just throw them and show Message. A few take their text from the caller or carry none. The \n
 * breaks lay the text out over several lines when shown.
 */
using System;
using Microsoft.Win32;
using System.Data.OleDb;
using System.Windows.Forms;
using ADODB;
namespace Melbevik.SmsPress
{
	#region Exception Classes
	public class UserCreditsInsufficientException :ApplicationException
	{
		public UserCreditsInsufficientException():base(Msg)
		{
		}
		/// <summary>
		/// Msg has to be static because an argument to base(...) cannot read instance fields; the
		/// static initializer has already run before any constructor is called.
		/// </summary>
		private static readonly string Msg="You did not have enough message credits left to send the message. Please buy more message credits then try again.";
	}

	/// <summary>
	/// Unlike UserProductKeyFormatException, which is for a badly formed key, this one is for a
	/// well-formed key that isn't recognised.
	/// </summary>
	public class UserProductKeyNonExistentException :ApplicationException
	{
		public UserProductKeyNonExistentException():base(Msg)
		{
		}
		private static readonly string Msg="The Product Key was not recognised.\n\nPlease type in the 32 character Product Key\nthat was supplied with this product.";
	}

	public class UserProductKeyUserExistentException :ApplicationException
	{
		/// <summary>
		/// Supplies no message, so Message falls back to the framework's default text.
		/// </summary>
		public UserProductKeyUserExistentException():base()
		{
		}
	}

	/// <summary>
	/// This type and the next one take their text from whoever throws them instead of using a fixed
	/// message.
	/// </summary>
	public class SmsPressUserSysPinInfoExistentException :ApplicationException
	{
		public SmsPressUserSysPinInfoExistentException(string message):base(message)
		{
		}
	}

	public class SmsPressUserSysPinInfoNonExistentException :ApplicationException
	{
		public SmsPressUserSysPinInfoNonExistentException(string message):base(message)
		{
		}
	}

	/// <summary>
	/// UserNonExistentException and UserExistentException are opposites: the name was not found, or
	/// the name is already taken.
	/// </summary>
	public class UserNonExistentException :ApplicationException
	{
		public UserNonExistentException():base(Msg)
		{
		}
		private static readonly string Msg="The user name you typed does not exist.\n\nPlease type your correct user name.";
	}

	public class UserExistentException :ApplicationException
	{
		public UserExistentException():base(Msg)
		{
		}
		private static readonly string Msg="The user name you have chosen is already in use.\n\nPlease choose a different user name.";
	}

	public class UserPasswordInvalidException :ApplicationException
	{
		public UserPasswordInvalidException():base(Msg)
		{
		}
		private static readonly string Msg="The password you typed is incorrect.\n\nPlease carefully type the correct password.";
	}

	/// <summary>
	/// Thrown by User.ValidateProductKeyFormat when the key is not exactly 32 hex digits.
	/// </summary>
	public class UserProductKeyFormatException :ApplicationException
	{
		public UserProductKeyFormatException():base(Msg)
		{
		}
		private static readonly string Msg="The Product Key was not valid.\n\nPlease type in the 32 character Product Key\nthat was supplied with this product.";
	}

	/// <summary>
	/// Thrown by User.ValidateUserNameFormat when the name does not match its pattern.
	/// </summary>
	public class UserNameFormatException :ApplicationException
	{
		public UserNameFormatException():base(Msg)
		{
		}
		private static readonly string Msg="The user name you have typed is not valid.\n\nPlease type a valid user name.\n\nUsername should be between 8 and 16 characters long.";
	}

	/// <summary>
	/// Thrown by User.ValidatePasswordFormat when the password is not 6 to 16 letters or digits.
	/// </summary>
	public class UserPasswordFormatException :ApplicationException
	{
		public UserPasswordFormatException():base(Msg)
		{
		}
		private static readonly string Msg="The password you have typed is not valid.\n\nPlease type a valid password.\n\nPassword should be between 6 and 16 characters long.";
	}

	/// <summary>
	/// Separate from UserPasswordInvalidException: this is for two typed copies of a password that
	/// differ, not for a wrong password.
	/// </summary>
	public class UserPasswordConfirmationException :ApplicationException
	{
		public UserPasswordConfirmationException():base(Msg)
		{
		}
		private static readonly string Msg="The text in the password box does not match\nthe text in the Confirm Password box.\n\nPlease carefully retype your password in each box.";
	}

	/// <summary>
	/// User.ValidateFirstName, ValidateLastName and ValidateEmail return a bool rather than
	/// throwing, so these three types are for callers to throw based on that result.
	/// </summary>
	public class UserFirstNameFormatException :ApplicationException
	{
		public UserFirstNameFormatException():base(Msg)
		{
		}
		private static readonly string Msg="Please enter your First Name.";
	}

	public class UserLastNameFormatException :ApplicationException
	{
		public UserLastNameFormatException():base(Msg)
		{
		}
		private static readonly string Msg="Please enter your Last Name.";
	}

	public class UserEmailFormatException :ApplicationException
	{
		public UserEmailFormatException():base(Msg)
		{
		}
		private static readonly string Msg="Please enter a valid E-mail Address.";
	}

	public class IllegalOriginatorException :ApplicationException
	{
		public IllegalOriginatorException():base(Msg)
		{
		}
		private static readonly string Msg="The Sender name is illegal.";
	}

	public class MONumberNotAvailableException :ApplicationException
	{
		public MONumberNotAvailableException():base(Msg)
		{
		}
		private static readonly string Msg="No MO Numbers were available to send the SMS.\nUse a different Response option to send SMS or try again later.";
	}
	#endregion

	#region Credit Card
	/// <summary>
	/// Read-only card details. Every value is set once by the constructor and exposed only through
	/// getters, and no format checks are made.
	/// </summary>
	public class UserCreditCard
	{
		//Variables.
		private string customerName;
		private string number;
		private string start;
		private string expiry;
		private string issue;
		/// <summary>
		/// Held as an int, while the other card fields stay as the strings passed in.
		/// </summary>
		private int _CCVNumber;

		//cvv
		public int CCVNumber{get {return _CCVNumber;}}

		//CustomerName (getter only).
		public string CustomerName { get {return customerName;} }

		//Number (getter only).
		public string Number { get {return number;} }

		//Start (getter only).
		public string Start { get {return start;} }

		//Expiry (getter only).
		public string Expiry { get {return expiry;} }

		//Issue (getter only).
		public string Issue { get {return issue;} }

		//Constructor.
		public UserCreditCard(string customerName, string number, string start, string expiry,
			string issue, int ccvNumber)
		{
			_CCVNumber=ccvNumber;
			//Initialise variables.
			this.customerName = customerName;
			this.number = number;
			this.start = start;
			this.expiry = expiry;
			this.issue = issue;
		}
	}

	/// <summary>
	/// The card exceptions below separate payment failures by cause: a server error, a refusal, or
	/// which supplied field was rejected, each with its own message.
	/// </summary>
	public class UserCardUnableToAuthorizeException :ApplicationException
	{
		public UserCardUnableToAuthorizeException():base(Msg)
		{
		}
		private static readonly string Msg="An error occurred and the server was unable\nto authorize your payment.\n\nIf the problem persists, please notify Melbevik support.";
	}

	public class UserCardNotAuthorizedException :ApplicationException
	{
		public UserCardNotAuthorizedException():base(Msg)
		{
		}
		private static readonly string Msg="Your credit/debit card could not be authorized\nfor the required amount.\n\nPlease check your details and try again.";
	}

	public class UserCardStartInvalidException :ApplicationException
	{
		public UserCardStartInvalidException():base(Msg)
		{
		}
		private static readonly string Msg="The 'Valid From' date you supplied was not valid for your card.\n\nPlease check your details and try again.";
	}

	public class UserCardExpiryInvalidException :ApplicationException
	{
		public UserCardExpiryInvalidException():base(Msg)
		{
		}
		private static readonly string Msg="The 'Expiry Date' you supplied was not valid for your card.\n\nPlease check your details and try again.";
	}

	public class UserCardIssueInvalidException :ApplicationException
	{
		public UserCardIssueInvalidException():base(Msg)
		{
		}
		private static readonly string Msg="The 'Issue' number you supplied was not valid for your card.\n\nPlease check your details and try again.";
	}

	public class UserCardNumberInvalidException :ApplicationException
	{
		public UserCardNumberInvalidException():base(Msg)
		{
		}
		private static readonly string Msg="The Card Number you supplied was not valid.\n\nPlease check your details and try again.";
	}


	/// <summary>
	/// A missing holder name has its own type, so callers can tell it apart from an invalid number
	/// or invalid dates.
	/// </summary>
	public class UserCardCustomerNameMissingException :ApplicationException
	{
		public UserCardCustomerNameMissingException():base(Msg)
		{
		}
		private static readonly string Msg="You did not supply the Card Holder's name.\n\nPlease check your details and try again.";
	}

	public class UserCardTypeInvalidException :ApplicationException
	{
		public UserCardTypeInvalidException():base(Msg)
		{
		}
		private static readonly string Msg="Your credit/debit card type is not supported.\n\nPlease check your details and try again.";
	}
	#endregion
}
