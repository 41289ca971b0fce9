using System;
using System.Text.RegularExpressions;
using System.Data;
using System.Text;

namespace Melbevik.SmsPress
{
	public class User
	{  
		private int _UserId = 0;
		public int UserId { get {return App.nw?_UserId:0;} set {_UserId=value;}}


		//Registry Subkey.
		private const string RegistrySubKey = "User";

		//Variables.
		private string activationKey;
		private string productKey;
		private string userName;
		private string password;
		private string firstName;
		private string lastName;
		private string organisation;
		private ActivationStateType activationState;

		//ActivationKey (getter only).
		public string ActivationKey { get { return activationKey; } }

		//ProductKey (getter/setter).
		public string ProductKey
		{
			get
			{
				return productKey;
			}
			set
			{
				ValidateProductKeyFormat(value);
				productKey = value;
			}
		}

		//UserName (getter/setter).
		public string UserName
		{
			get
			{
				return userName;
			}
			set
			{
				ValidateUserNameFormat(value);
				userName = value;
                if(App.nw)
					_UserId = UserDoc.GetUserId(userName);

			}
		}

		//Password (getter/setter).
		public string Password
		{
			get
			{
				return password;
			}
			set
			{
				ValidatePasswordFormat(value);
				password = value;
			}
		}

		public string FirstName
		{
			get
			{
				return firstName;
			}
			set
			{
				firstName = value;
			}
		}

		public string LastName
		{
			get
			{
				return lastName;
			}
			set
			{
				lastName = value;
			}
		}

		public string Organisation
		{
			get
			{
				return organisation;
			}
			set
			{
				organisation = value;
			}
		}

		///ActivationState (getter/setter).
		public ActivationStateType ActivationState
		{
			get
			{
				return activationState;
			}
			set
			{
				activationState = value;
			}
		}

		//IsProductActivated (getter only).
		public bool IsProductActivated
		{
			get
			{
				if(!App.nw)
				{
					if(ActivationKey == null) return false;
					else return true;
				}
				else
				{
					string activationkey=DatabaseManager.Instance.ExecuteScalar("select activationkey from t_activationkey").ToString();
					if(ActivationKey != null && ActivationKey!= string.Empty 
						&& activationkey!= null && activationkey.Trim() != string.Empty)
					{
						return true;
					}
					else return false;
				}
			}
		}

		//User Constructor.
		public User()
		{
			//Initialise variables.
			activationState = ActivationStateType.None;
			LoadActivationKey();
			if(App.nw)
			{
				try
				{
					if(userName!=null)
						_UserId = UserDoc.GetUserId(userName);
				}
				catch{}
			}
		}

		//This function is used to load an ActivationKey from the
		//RegistryKey. The result is then converted into plain text
		//and the variables are set.
		private void LoadActivationKey()
		{
			if(App.nw)
			{
				activationKey = RegistryManager.Instance.GetStringValue("ActivationKey","","");
				if(activationKey=="")
					activationKey=getActivationKeyFromDB();
			}
			else
			{
				activationKey = RegistryManager.Instance.GetStringValue("ActivationKey", null, RegistrySubKey);
			}
			if(activationKey.Trim() == "") activationKey = null;
			if(activationKey != null)
			{
				try
				{
					System.Text.Encoding u = new System.Text.UTF8Encoding();
					activationKey = u.GetString(Convert.FromBase64String(activationKey));
					string[] splitKey = activationKey.Split(ActivationKeySeparator.ToCharArray());
					ProductKey = splitKey[0];
					UserName = splitKey[1];
					Password = splitKey[2];
					FirstName = splitKey[3];
					LastName = splitKey[4];
					Organisation = splitKey[5];
				}
				catch(Exception)
				{
					activationKey = null;
				}
			}
		}

		//This function is used to save the current product and user name
		//and encrypt data then save it to the registry key.
		private void SaveActivationKey()
		{
			activationKey = Common.EncodeActivationKey(ProductKey, UserName, Password, FirstName, LastName, Organisation);
			if(App.nw)
			{
				saveActivationKeyToDB();
				RegistryManager.Instance.WriteValue("ActivationKey", activationKey, RegistrySubKey);
			}
			else
				RegistryManager.Instance.WriteValue("ActivationKey", activationKey, RegistrySubKey);
		}

		//gets the activation key from db
		private string getActivationKeyFromDB()
		{
			string returnValue="";
			try
			{
				string str="select top 1 activationkey from t_activationkey";
				IDbConnection c=DatabaseManager.Instance.CreateDbConnection();
				IDbCommand com=c.CreateCommand();
				com.CommandText=str;
				returnValue=com.ExecuteScalar().ToString();
				DatabaseManager.Instance.CloseDbConnection(c);
			}
			catch(Exception)
			{
			}
			return returnValue;
		}

		//saves the activation key to db
		private void saveActivationKeyToDB()
		{
			string str="update t_activationkey set activationkey='"+(activationKey == null ? "" : activationKey.Replace("'", "''"))+"'";
			IDbConnection c=DatabaseManager.Instance.CreateDbConnection();
			IDbCommand com=c.CreateCommand();
			com.CommandText=str;
			com.ExecuteNonQuery();
			DatabaseManager.Instance.CloseDbConnection(c);
        }

        //This function gets a ProductKey part for displaying.
        public string GetProductKeyPart(int index)
		{
			string result = null;
			if(productKey != null)
			{
				switch(index)
				{
					case 0: result = productKey.Substring(0, 8); break;
					case 1: result = productKey.Substring(8, 4); break;
					case 2: result = productKey.Substring(12, 4); break;
					case 3: result = productKey.Substring(16, 4); break;
					case 4: result = productKey.Substring(20, 12); break;
				}
			}
			return result;
		}

		//This function gets a ProductKey part for displaying.
		public static string GetProductKeyPart(string productKey, int index)
		{
			string result = null;
			if(productKey != null)
			{
				switch(index)
				{
					case 0: result = productKey.Substring(0, 8); break;
					case 1: result = productKey.Substring(8, 4); break;
					case 2: result = productKey.Substring(12, 4); break;
					case 3: result = productKey.Substring(16, 4); break;
					case 4: result = productKey.Substring(20, 12); break;
				}
			}
			return result;
		}

		//This function is used to determine that the value is valid. It can also be
		//used to validate that the ProductKey is a set length. Hence, showing that
        //the user wants to try and activate the product.
		private static bool ValidateString(string val, string matchRegEx)
		{
			bool validated = false;
			if(val != null)
			{
				Match match = Regex.Match(val, matchRegEx);
				if(match.Success)
				{
					validated = true;
				}
			}
			else
			{
				validated = false;
			}
			return validated;
		}

		//This function validates the ProductKey format
		//using a Regular Expression.
		public static void ValidateProductKeyFormat(string val)
		{
			if(!ValidateString(val, ProductKeyMatchRegEx))
			{
				throw new UserProductKeyFormatException();
			}
		}

		//This function validates the UserName format
		//using a Regular Expression.
		public static void ValidateUserNameFormat(string val)
		{
			if(!ValidateString(val, UserNameMatchRegEx))
			{
				throw new UserNameFormatException();
			}
		}

		//This function validates the Password format
		//using a Regular Expression.
		public static void ValidatePasswordFormat(string val)
		{
			if(!ValidateString(val, PasswordMatchRegEx))
			{
				throw new UserPasswordFormatException();
			}
		}

		//This function validates the FirstName format
		//using a Regular Expression.
		public static bool ValidateFirstName(string firstName)
		{
			return ValidateString(firstName, FirstNameMatchRegEx);
		}

		//This function validates the LastName format
		//using a Regular Expression.
		public static bool ValidateLastName(string lastName)
		{
			return ValidateString(lastName, LastNameMatchRegEx);
		}

		//This function validates the Email format
		//using a Regular Expression.
		public static bool ValidateEmail(string email)
		{
			return ValidateString(email, EmailMatchRegEx);
		}

		//The ActivationState enum type.
		public enum ActivationStateType : int
		{
			None = 0,
			NotActivatedUserAccountNonExistent = 1,
			NotActivatedUserAccountExistent = 2,
			Activated = 3,
		}

		//Regular Expressions.
		private const string ProductKeyMatchRegEx = @"^[A-Fa-f\d]{32}$";
		private const string UserNameMatchRegEx = @"^[A-Za-z\d]{6,16}$";
		private const string PasswordMatchRegEx = @"^[A-Za-z\d]{6,16}$";
		private const string FirstNameMatchRegEx = @"^.{1,32}$";
		private const string LastNameMatchRegEx = @"^.{1,32}$";
		private const string EmailMatchRegEx = @"^[a-zA-Z][\w\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$";
		public const string ActivationKeySeparator = "\u001C";

		public void SetAndSaveCredentials(string productKey, string userName, string password, string firstName, string lastName, string organisation)
		{
			UserName = userName;
			Password = password;
			ProductKey = productKey;
			FirstName = firstName;
			LastName = lastName;
			Organisation = organisation;

			SaveActivationKey();
		}
	}
}
