/*
 * Runs a three-page activation wizard for product key, account credentials and contact details by
 * implementing the callbacks a WizardController uses. It registers the pages, sets each page's
 * text and controls when the page is shown, and validates and stores a page's data when the user
 * moves on. Every forward step calls remote procedures over one InternetConnection that is created
 * on first use. Verifying the key sets the shared User's activation state, which decides whether
 * the credentials page creates an account before the stored details are fetched into the last
 * page. Finishing sends the edited details, saves them locally, reports the remaining credits, and
 * closing the dialog closes the connection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;
using Melbevik.SmsPress;
using Melbevik.SmsPress.Rpc;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// The Product Activation Wizard.
	/// </summary>
	public class ProductActivationWizardDialog : System.Windows.Forms.Form,
						     IWizard,
						     IInternetConnectionClient
	{
	
		#region IWizard Members

		/// <summary>
		/// Registers each panel under its WizardPageID value. The page switches below match on
		/// these same IDs, so a page added here shows no text and fails validation (the default
		/// case) until both switches get a matching case.
		/// </summary>
		public void IWizard_InitializePageInfo()
		{
			wizardController.AddPageInfo((int)WizardPageID.ProductKey,
						     productKeyPanel,
						     "Enter Product Key",
						     "");

			wizardController.AddPageInfo((int)WizardPageID.UserCredentials,
						     userCredentialsPanel,
						     "Enter User Name and Password",
						     "");

			wizardController.AddPageInfo((int)WizardPageID.UserInfo,
						     userInfoPanel,
						     "Your Details",
						     "");
			
		}
		
		/// <summary>
		/// Handles page activation events for the wizard controller.
		/// </summary>
		/// <param name="pageInfo">
		/// The newly activated wizard page.
		/// </param>
		public void IWizard_OnPageActivated(WizardPageInfo pageInfo)
		{
			string tmpInstructions = "";
			string tmpProductKeyInfoLabel = "";
			lnkProductkeyLink.Visible=false;
			lblProductkey.Visible=false;
			int showsyspin = 0;
			// Reads the registry value that decides whether the product-key help link is shown.
			// The condition below treats the literal "defval" the same as a missing or blank
			// value.
			string sysurl=RegistryManager.Instance.GetStringValue("ProductKeyUrl","defval","");
			
			// The help link and its note appear only while no activation key is stored and the
			// registry value is a real, non-blank setting.
			if (user.ActivationKey==null && sysurl!=null && sysurl!="defval" && sysurl.Trim()!=String.Empty )
			{
				lnkProductkeyLink.Visible=true;	
				lblProductkey.Visible=true;
			}
			sysurl="";
			if(sysurl !=null && sysurl !="defval" && sysurl.Trim()!=String.Empty)
					showsyspin=1;
			// When showsyspin is 1, the pin panel takes the key panel's place and the information
			// panel is moved to sit 5 pixels below it. When it is 0, the pin panel is simply
			// hidden.
			if(showsyspin==0)
			{
				SysPinPanel.Visible = false;
			}
			else if(showsyspin==1)
			{
				SysPinPanel.Visible = true;
				ProductRegKeyPanel.Visible=false;
				SysPinPanel.Top = ProductRegKeyPanel.Top;
				ImpInformationPanel.Top = SysPinPanel.Top + SysPinPanel.Height + 5;
			}
			// Copies the pin panel's visibility onto each of its children. Validation tests
			// txtEmail.Visible and txtPin.Visible to decide whether the email and pin checks
			// apply.
			foreach (Control lbl in SysPinPanel.Controls) 
			{
				lbl.Visible = lbl.Parent.Visible;
			}

			// Each case sets the header instructions and the page's info label, and leaves both
			// texts blank when showsyspin is 1. Every case disables Back, because each page's data
			// has already been sent to the remote service by the time the next page shows.
			switch (pageInfo.ID) 
			{
				case (int)WizardPageID.ProductKey:

					// No stored key means a first activation. In that case the help link is also
					// shown if the application config holds a non-blank ProductKeyUrl, in addition
					// to the registry check above.
					if (user.ActivationKey == null) 
					{
						tmpInstructions = (showsyspin==0)?"This Wizard lets you activate this product online. To begin, type the Product Key that came with this product into the boxes below, then click Next.":"";
						tmpProductKeyInfoLabel = (showsyspin==0)?"Type the 32 character Product Key that was supplied with your product into the boxes below.":"";
						if(System.Configuration.ConfigurationSettings.AppSettings["ProductKeyUrl"] !=null && System.Configuration.ConfigurationSettings.AppSettings["ProductKeyUrl"].Trim()!="")
						{
							lnkProductkeyLink.Visible=true;
							lblProductkey.Visible=true;
						}
					} 
					else 
					{
						tmpInstructions = (showsyspin==0)?"This Wizard takes you online to change your product activation details. Your Product Key is shown below. To continue, click Next.":"";
						tmpProductKeyInfoLabel = (showsyspin==0)?"The boxes below show your 32 character Product Key. Do not try to change your Product Key unless told to do so by Melbevik Support.":"";
						
					}

					pageInfo.Instructions = tmpInstructions;
					productKeyInfoLabel.Text = tmpProductKeyInfoLabel;
					
					wizardController.EnableBackButton(false);
					
					break;

				case (int)WizardPageID.UserCredentials:
				
					bool confirmPasswordIsVisible = false;

					// ActivationState was set by UserProductKeyVerify when leaving the key page.
					// NotActivatedUserAccountNonExistent means a new account will be created, so
					// the confirm box is shown for UserCreate's match check. The existent state
					// hides it because no confirmation is compared.
					switch (user.ActivationState) 
					{
						case User.ActivationStateType.NotActivatedUserAccountNonExistent:

							tmpInstructions = (showsyspin==0)?"Please choose a user name and password that will be used when sending messages, checking message credits and buying message credits. When you are finished, click Next.":"";
							tmpProductKeyInfoLabel = (showsyspin==0)?"Type your chosen user name and password into the boxes below. ":"";
							confirmPasswordIsVisible = true;

							break;

						case User.ActivationStateType.NotActivatedUserAccountExistent:

							// A stored key means this computer completed activation before, so the
							// boxes already hold the saved credentials. Without a key, the user
							// must retype the account details.
							if (user.ActivationKey != null) 
							{
								tmpInstructions = (showsyspin==0)?"This product has already been activated on this computer. Your user name and password are shown below. To continue, click Next.":"";
								tmpProductKeyInfoLabel = (showsyspin==0)?"The boxes below show your user name and password. Do not try to change your user name and password unless told to do so by Melbevik Support.":"";
							} 
							else 
							{
								tmpInstructions = (showsyspin==0)?"This product has already been activated on another computer, or a previous activation attempt was not completed. Please type the user and name and password you chose when you previously activated your product into the boxes below. When you are finished, click Next.":"";
								tmpProductKeyInfoLabel = (showsyspin==0)?"Type your user name and password into the boxes below.":"";
							}

							confirmPasswordIsVisible = false;

							break;

					}

					pageInfo.Instructions = tmpInstructions;
					userCredentialsInfoLabel.Text = tmpProductKeyInfoLabel;
					
					confirmPasswordLabel.Visible = confirmPasswordIsVisible;
					confirmPasswordTextBox.Visible = confirmPasswordIsVisible;
					
					wizardController.EnableBackButton(false);

					break;
					
				case (int)WizardPageID.UserInfo:

					tmpInstructions = "Please enter your details in the boxes below, then click Finish.";
					pageInfo.Instructions = tmpInstructions;
					
					wizardController.EnableBackButton(false);

					break;
					

			}

		}

		/// <summary>
		/// Handles local validation when deactivating a page.
		/// </summary>
		/// <param name="pageInfo">
		/// The activate wizard page.
		/// </param>
		public bool IWizard_ValidateAndStoreActivePageData(WizardPageInfo pageInfo)
		{
			// Starts false so that any exception caught at the end, after its message is shown,
			// makes this method report failure for the page.
			bool success = false;

			try 
			{
				switch (pageInfo.ID) 
				{
					case (int)WizardPageID.ProductKey:
						string userError="";
						// The key is the five boxes joined together. The return value of
						// ValidateProductKeyFormat is not used here, so a rejected format reaches
						// the user only as an exception handled by the catch below.
						string key = ReadProductKey();
						if(key!="")
						{
							User.ValidateProductKeyFormat(key);
						}
						else
						{
							// Runs only for an empty key. Example: an empty key, a valid email and
							// pin "12" give the key message followed directly by the pin message,
							// and no remote call is made.
							if(key=="")
								userError="Please enter a valid product key.";
							if(txtEmail.Visible==true && txtPin.Visible==true)
							{
								if(!Util.IsValidEmail(txtEmail.Text,false))
									userError="Please enter a valid email address.";			
								double dd;
								// NumberStyles.Integer rejects letters, and the length test
								// together with the box's MaxLength of 4 requires exactly four
								// characters. Example: "0042" passes, "42" fails on length and
								// "12a4" fails to parse.
								if(!double.TryParse(txtPin.Text,System.Globalization.NumberStyles.Integer,null,out dd) || txtPin.Text.Length<4)
									userError +="Pin number should be a 4 digit number.";
							}
							if(userError!="")
							{
								App.Instance.UserError(this,userError);
							}
						}
						// Remote verification happens only when no local error was found.
						// Exceptions from it other than the two it catches itself end up in the
						// catch below, so success stays false.
						if(userError=="")
						{
							UserProductKeyVerify();
							success = true;
						}
						break;
	
					case (int)WizardPageID.UserCredentials:

						// Only a key with no account behind it creates one. UserInfoGet then sends
						// the user name and password in both cases and fills the details page from
						// the reply.
						if (user.ActivationState == User.ActivationStateType.NotActivatedUserAccountNonExistent) 
						{
							UserCreate();
						}
						
						UserInfoGet();
						success = true;

						break;
						
					case (int)WizardPageID.UserInfo:

						// Final local validation is performed by the remote proc called here.
						if (!UserInfoUpdate()) return false;
						
						// Update locally stored user details.
						user.SetAndSaveCredentials(ReadProductKey(),
									   ReadUserName(),
									   ReadPassword(),
									   firstNameTextBox.Text.Trim(),
									   lastNameTextBox.Text.Trim(),
									   organisationTextBox.Text.Trim());

						// From this point the credentials are already saved locally, so an
						// exception from the network update or the credits call is reported below,
						// but the local save is not rolled back.
						UpdateNetworkUserData(ReadUserName(), ReadPassword(), ReadProductKey());

						int msgCount;
						UserSmsMTCreditsGet(out msgCount);

						App.Instance.UserInfo(this, 
						                      "This product is activated and your details have been updated.\n\n" + 
						                      "You have " + msgCount.ToString() + " message credits left.");

						success = true;

						break;
					
					// An ID that was not registered in IWizard_InitializePageInfo fails
					// validation.
					default:

						success = false;

						break;

				}

			}
			catch (Exception ex) 
			{
				// Should be able to show the user a message.box
				// with some kind of meaningful text here. That is,
				// the exception should know how to explain itself,
				// and we do not need to test the exception type here.
				App.Instance.UserError(this, ex.Message);
				
			}
			
			return success;
			
		}
		
		private void UpdateNetworkUserData(string username, string password, string productkey)
		{
			// Does nothing unless App.nw is set.
			if (!App.nw) return;
			
			CommonMultiUserUtil.UpdateNetworkUserData(username, password, productkey);
			
		}


		public void IWizard_OnFinish ()
		{
			// If we don't supply this method it seems that the dialog
			// doesn't close properly... odd...
			
		}

		#endregion
		

		#region Initialization

		/// <summary>
		/// Fills the boxes from the stored key's five parts. The boxes' MaxLength values of 8, 4,
		/// 4, 4 and 12 add up to the 32 characters the instructions mention.
		/// </summary>
		private void InitializeProductKeyControls()
		{
			productKey1TextBox.Text = user.GetProductKeyPart(0);
			productKey2TextBox.Text = user.GetProductKeyPart(1);
			productKey3TextBox.Text = user.GetProductKeyPart(2);
			productKey4TextBox.Text = user.GetProductKeyPart(3);
			productKey5TextBox.Text = user.GetProductKeyPart(4);

		}
		#endregion
	
		#region Private Helper Methods
		
		/// <summary>
		/// Appends the boxes in order with no separators, because the dashes between them are
		/// separate labels. Empty boxes add nothing, so five empty boxes give "".
		/// </summary>
		private string ReadProductKey()
		{
			
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.Append(productKey1TextBox.Text);
			sb.Append(productKey2TextBox.Text);
			sb.Append(productKey3TextBox.Text);
			sb.Append(productKey4TextBox.Text);
			sb.Append(productKey5TextBox.Text);

			string key = sb.ToString();
			return key;
		}
				
		/// <summary>
		/// Validates on every read, so each remote call that sends the name rechecks its format
		/// before any network traffic. The same holds for ReadPassword.
		/// </summary>
		private string ReadUserName()
		{
			string name = userNameTextBox.Text;
			User.ValidateUserNameFormat(name);
			return name;
		}
		
		private string ReadPassword()
		{
			string pass = passwordTextBox.Text;
			User.ValidatePasswordFormat(pass);
			return pass;
		}
		
		private string ReadConfirmPassword()
		{
			string pass = confirmPasswordTextBox.Text;
			// This data will be bad if the above is not set
			// by the user. We do not enforce this.
			return pass;
		}
		
		private void SetUserActivationState(User.ActivationStateType state)
		{
			user.ActivationState = state;
		}


		#endregion
		
		#region RPCs
		
		// Gets called when the user clicks "Next" on the Product Key Panel
		private void UserProductKeyVerify()
		{
			try 
			{
				// Sends the key along with the pin panel's email and pin text. A normal return
				// gives back a key, which is spread across the boxes, and means no account exists
				// yet.
				RpcUserProductKeyVerify rpc = new RpcUserProductKeyVerify(this, InternetConnection);
				
				rpc.SetInputParameters(ReadProductKey(),txtEmail.Text,txtPin.Text);
				rpc.Invoke();
				string retValue;
				rpc.GetOutputParameters(out retValue);
				SetProductKeyValues(retValue);
				SetUserActivationState(User.ActivationStateType.NotActivatedUserAccountNonExistent);
			} 
			catch (SmsPressUserSysPinInfoExistentException ex)  //this is getting called when the user product details is updated successfully and pin number are processed 
			{
				// The exception's message carries the key text, which is redistributed into the
				// boxes. The state is then set so the credentials page asks for an existing
				// account's details.
				SetProductKeyValues(ex.Message);
				SetUserActivationState(User.ActivationStateType.NotActivatedUserAccountExistent);
			}
			catch (UserProductKeyUserExistentException) 
			{
				
				// The key already has an account, so only the state changes and the boxes keep
				// what the user typed. Any other exception propagates to
				// IWizard_ValidateAndStoreActivePageData.
				SetUserActivationState(User.ActivationStateType.NotActivatedUserAccountExistent);
				
			}
			
		}
		
		private void SetProductKeyValues(string productKey)
		{
			// Uses the static User.GetProductKeyPart overload, which splits a given key string
			// rather than the stored one.
			productKey1TextBox.Text = User.GetProductKeyPart(productKey, 0);
			productKey2TextBox.Text = User.GetProductKeyPart(productKey, 1);
			productKey3TextBox.Text = User.GetProductKeyPart(productKey, 2);
			productKey4TextBox.Text = User.GetProductKeyPart(productKey, 3);
			productKey5TextBox.Text = User.GetProductKeyPart(productKey, 4);

		}
		
		private void UserCreate()
		{
			// All fields are read, and so format-checked, before anything is sent. A mismatch with
			// the confirm box throws UserPasswordConfirmationException, whose message is shown by
			// the caller's catch.
			string prodKey  = ReadProductKey();
			string userName = ReadUserName();
			string pass     = ReadPassword();
			string confPass = ReadConfirmPassword();
			
			if (pass != confPass) 
			{
				throw new UserPasswordConfirmationException();
			}
			
			RpcUserCreate rpc = new RpcUserCreate(this, InternetConnection);
			
			rpc.SetInputParameters(userName, pass, prodKey);
			rpc.Invoke();
			
			// After creation the account exists, so the state matches the existent case used
			// elsewhere.
			SetUserActivationState(User.ActivationStateType.NotActivatedUserAccountExistent);

		}
		
		private void UserAuthenticate()
		{
			RpcUserAuthenticate rpc = new RpcUserAuthenticate(this, InternetConnection);
			
			rpc.SetInputParameters(
							ReadUserName(),
							ReadPassword());
			
			rpc.Invoke();
		}
		
		
		private void UserInfoGet()
		{
			RpcUserInfoGet rpc = new RpcUserInfoGet(this, InternetConnection);
			
			// The reply supplies every detail field plus three name-value lists that fill the
			// country, market sector and purchase channel combos.
			rpc.SetInputParameters(ReadUserName(),
					       ReadPassword());
					       
			rpc.Invoke();
			
			string firstname;
			string lastname;
			string email;
			string mobilenumber;
			string organisation;
			string address1;
			string address2;
			string address3;
			string town;
			string county;
			string postcode;
			string countrydesc;
			int    marketsector;
			int    purchasechannel;
			
			NameValueCollection countries;
			NameValueCollection marketsectors;
			NameValueCollection purchasechannels;
			
			rpc.GetOutputParameters(
					out firstname,
					out lastname,
					out email,
					out mobilenumber,
					out organisation,
					out address1,
					out address2,
					out address3,
					out town,
					out county,
					out postcode,
					out countrydesc,
					out marketsector,
					out purchasechannel,
					out countries,
					out marketsectors,
					out purchasechannels);
					
			// Populate the combo boxes and set the selected index
			// by matching on each object's data text.

			ComboBoxUtils.Instance.Populate(countryComboBox, countries);
			// The combos are filled before the selections are made, because SelectObjectByDataText
			// can only match items already present.
			ComboBoxUtils.Instance.Populate(marketSectorComboBox, marketsectors);
			ComboBoxUtils.Instance.Populate(purchaseChannelComboBox, purchasechannels);

			firstNameTextBox.Text = firstname;
			lastNameTextBox.Text = lastname;
			emailTextBox.Text = email;
			mobileNumberTextBox.Text = mobilenumber;
			organisationTextBox.Text = organisation;
			address1TextBox.Text = address1;
			address2TextBox.Text = address2;
			address3TextBox.Text = address3;
			townTextBox.Text = town;
			countyTextBox.Text = county;
			postCodeTextBox.Text = postcode;

			ComboBoxUtils.Instance.SelectObjectByDataText(countryComboBox, countrydesc);
			// Market sector and purchase channel come back as integers and are matched as their
			// decimal text. The country is matched by countrydesc.
			ComboBoxUtils.Instance.SelectObjectByDataText(marketSectorComboBox, marketsector.ToString());
			ComboBoxUtils.Instance.SelectObjectByDataText(purchaseChannelComboBox, purchasechannel.ToString());
					
		}
		
		// Gets called when the user clicks "Finish" on the User Info panel
		private bool UserInfoUpdate()
		{
			// Validate user input
			string err = ValidateUserData();
			// Local errors are shown with UserInfo, and the method returns false without
			// contacting the service, so the caller stops before saving anything.
			if (err != "") 
			{
				App.Instance.UserInfo(this, err);
				return false;
			}
					
			// Retrieve the country code from the country combo
			string countryCode = ComboBoxUtils.Instance.GetSelectedObjectDataText(countryComboBox);
			
			string marketSectorValue = ComboBoxUtils.Instance.GetSelectedObjectDataText(marketSectorComboBox);
			// A combo with no selected data text sends 0. Otherwise int.Parse converts the text,
			// and any exception it raises reaches the caller's catch.
			int marketSector = (marketSectorValue == null) ? 0 : int.Parse(marketSectorValue);
			
			string purchaseChannelValue = ComboBoxUtils.Instance.GetSelectedObjectDataText(purchaseChannelComboBox);
			int purchaseChannel = (purchaseChannelValue == null) ? 0 : int.Parse(purchaseChannelValue);
			

			// Make the RPC
			RpcUserInfoUpdate rpc = new RpcUserInfoUpdate(this, InternetConnection);

			rpc.SetInputParameters(
					ReadUserName(),	
					ReadPassword(),	
					firstNameTextBox.Text.Trim(),
					lastNameTextBox.Text.Trim(),
					emailTextBox.Text.Trim(),
					mobileNumberTextBox.Text.Trim(),
					organisationTextBox.Text.Trim(),
					address1TextBox.Text.Trim(),
					address2TextBox.Text.Trim(),
					address3TextBox.Text.Trim(),
					townTextBox.Text.Trim(),
					countyTextBox.Text.Trim(),
					postCodeTextBox.Text.Trim(),
					countryCode,
					marketSector,
					purchaseChannel);
					
			// Reaching the return means Invoke completed without throwing. The caller relies on
			// that before saving credentials locally.
			rpc.Invoke();
			
			return true;
			
		}




		/// <summary>
		/// Collects every failure rather than stopping at the first, and "" means all checks
		/// passed. Example: an empty first name and a bad email give "First Name cannot be
		/// empty.\nInvalid E-mail Address.\n".
		/// </summary>
		private string ValidateUserData()
		{
			string err = "";
			
			if (!User.ValidateFirstName(firstNameTextBox.Text.Trim()))
				err += "First Name cannot be empty.\n";
				
			if (!User.ValidateLastName(lastNameTextBox.Text.Trim()))
				err += "Last Name cannot be empty.\n";
				
			if (!User.ValidateEmail(emailTextBox.Text.Trim()))
				err += "Invalid E-mail Address.\n";
				
			return err;
		}

		
		/// <summary>
		/// Sends the same validated user name and password and copies the service's credit count
		/// straight into the out parameter.
		/// </summary>
		private void UserSmsMTCreditsGet(out int smsMTCreditsRemaining)
		{
			RpcUserSmsMTCreditsGet rpc = new RpcUserSmsMTCreditsGet(this, InternetConnection);
			
			rpc.SetInputParameters(ReadUserName(),
					       ReadPassword());
			
			rpc.Invoke();
			
			rpc.GetOutputParameters(out smsMTCreditsRemaining);

		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// All navigation is handled by wizardController. These handlers only forward the form's
		/// Load event and the button clicks to it.
		/// </summary>
		private void ProductRegistrationWizardDialog_Load(object sender, System.EventArgs e)
		{
			wizardController.OnLoad();
		}
		
		private void backButton_Click(object sender, System.EventArgs e)
		{
			wizardController.OnBack();
		}

		private void nextButton_Click(object sender, System.EventArgs e)
		{
			wizardController.OnNext();
		}
		
		private void finishButton_Click(object sender, System.EventArgs e)
		{
			wizardController.OnFinish();
		}
		
		private void ProductActivationWizardDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// While no activation key is stored, the user must confirm leaving, and answering No
			// cancels the close. Once activated, the controller decides through OnClosing.
			if (user.ActivationKey == null) 
			{
				DialogResult dialogResult = App.Instance.UserYesNo(this, "This product is not yet activated.\n\nYou cannot send messages, check message credits \nor buy message credits until the product is activated.\n\nAre you sure you want to leave the Wizard?");
                
				//  if we are not allowed to cancel, or the user chooses not to
				// cancel, the following call will set e.Cancel
				if (dialogResult == DialogResult.No) e.Cancel = true; 
			} 
			else 
			{
				wizardController.OnClosing(e);
			}
			
			// Tests the field rather than the property, so closing never creates a connection just
			// to close it. The connection is closed only when the close goes ahead.
			if (!e.Cancel) 
			{
				if (internetConnection != null)
					InternetConnection.Close();
			}
				
		}

		/// <summary>
		/// Each Enter handler selects the whole text so that typing replaces the prefilled value
		/// instead of inserting into it.
		/// </summary>
		private void productKey1TextBox_Enter(object sender, System.EventArgs e)
		{
			productKey1TextBox.SelectAll();
		}

		private void productKey2TextBox_Enter(object sender, System.EventArgs e)
		{
			productKey2TextBox.SelectAll();
		}

		private void productKey3TextBox_Enter(object sender, System.EventArgs e)
		{
			productKey3TextBox.SelectAll();
		}

		private void productKey4TextBox_Enter(object sender, System.EventArgs e)
		{
			productKey4TextBox.SelectAll();
		}

		private void productKey5TextBox_Enter(object sender, System.EventArgs e)
		{
			productKey5TextBox.SelectAll();
		}

		private void userNameTextBox_Enter(object sender, System.EventArgs e)
		{
			userNameTextBox.SelectAll();
		}

		private void passwordTextBox_Enter(object sender, System.EventArgs e)
		{
			passwordTextBox.SelectAll();
		}

		private void confirmPasswordTextBox_Enter(object sender, System.EventArgs e)
		{
			confirmPasswordTextBox.SelectAll();
		}

		private void firstNameTextBox_Enter(object sender, System.EventArgs e)
		{
			firstNameTextBox.SelectAll();
		}

		private void lastNameTextBox_Enter(object sender, System.EventArgs e)
		{
			lastNameTextBox.SelectAll();
		}

		private void emailTextBox_Enter(object sender, System.EventArgs e)
		{
			emailTextBox.SelectAll();
		}

		private void mobileNumberTextBox_Enter(object sender, System.EventArgs e)
		{
			mobileNumberTextBox.SelectAll();
		}

		private void organisationTextBox_Enter(object sender, System.EventArgs e)
		{
			organisationTextBox.SelectAll();
		}

		private void address1TextBox_Enter(object sender, System.EventArgs e)
		{
			address1TextBox.SelectAll();
		}
		
		private void address2TextBox_Enter(object sender, System.EventArgs e)
		{
			address2TextBox.SelectAll();
		}

		private void address3TextBox_Enter(object sender, System.EventArgs e)
		{
			address3TextBox.SelectAll();
		}

		private void townTextBox_Enter(object sender, System.EventArgs e)
		{
			townTextBox.SelectAll();
		}

		private void countyTextBox_Enter(object sender, System.EventArgs e)
		{
			countyTextBox.SelectAll();
		}

		private void postCodeTextBox_Enter(object sender, System.EventArgs e)
		{
			postCodeTextBox.SelectAll();
		}

		#endregion

		#region Fields

		/// <summary>
		/// Created in the constructor and holding the header labels and Back/Next/Finish buttons.
		/// It is the only path for page navigation.
		/// </summary>
		private WizardController wizardController;

		/// <summary>
		/// The application-wide User from App.Instance, which carries the activation key,
		/// credentials and state across pages. The final page saves into it.
		/// </summary>
		private User user;

		#endregion
		/// <summary>
		/// Stays null until the InternetConnection property first builds it. It is reused for every
		/// remote call and closed when the dialog closes.
		/// </summary>
		private InternetConnection internetConnection = null;


		#region Constructors and Destructors


		/// <summary>
		/// Constructor.
		/// </summary>
		public ProductActivationWizardDialog()
		{
			// InitializeComponent must run first, because the steps below overwrite its
			// placeholder text. The key and credentials come from the stored user, and the detail
			// boxes are blanked until UserInfoGet fills them.
			InitializeComponent();

			user = App.Instance.User;

			wizardController = new WizardController(this,
				panelNameLabel, panelInstructionsLabel,
				backButton, nextButton, finishButton);
			
			
			InitializeProductKeyControls();
			
			userNameTextBox.Text = user.UserName;
			passwordTextBox.Text = user.Password;
			// Seeds the confirm box with the stored password so that an unchanged password passes
			// UserCreate's match check.
			confirmPasswordTextBox.Text = user.Password;

			firstNameTextBox.Text = "";
			lastNameTextBox.Text = "";
			emailTextBox.Text = "";
			mobileNumberTextBox.Text = "";
			organisationTextBox.Text = "";
			address1TextBox.Text = "";
			address2TextBox.Text = "";
			address3TextBox.Text = "";
			townTextBox.Text = "";
			countyTextBox.Text = "";
			postCodeTextBox.Text = "";

			// Runs last, once the controller exists and every control holds its starting value.
			wizardController.InitializePageInfo();
		}

		/// <summary>
		/// Destructor.
		/// </summary>
		/// <param name="disposing">
		/// Whether or not to dispose resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}



		#endregion

		#region Panel and Page Enumerations

		/// <summary>
		/// Enumerates the wizard pages.
		/// </summary>
		private enum WizardPageID 
		{
			/// <summary>
			/// The values 0, 1 and 2 are the page IDs passed to AddPageInfo and matched in the page
			/// switches.
			/// </summary>
			ProductKey = 0,
			UserCredentials,
			UserInfo
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProductActivationWizardDialog));
			this.controlsPanel = new System.Windows.Forms.Panel();
			this.finishButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.backButton = new System.Windows.Forms.Button();
			this.headerPanel = new System.Windows.Forms.Panel();
			this.panelInstructionsLabel = new System.Windows.Forms.Label();
			this.panelNameLabel = new System.Windows.Forms.Label();
			this.userInfoPanel = new System.Windows.Forms.Panel();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.marketSectorComboBox = new System.Windows.Forms.ComboBox();
			this.label19 = new System.Windows.Forms.Label();
			this.organisationTextBox = new System.Windows.Forms.TextBox();
			this.label20 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.purchaseChannelComboBox = new System.Windows.Forms.ComboBox();
			this.label11 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label10 = new System.Windows.Forms.Label();
			this.mobileNumberTextBox = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.emailTextBox = new System.Windows.Forms.TextBox();
			this.lastNameTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.firstNameTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.postCodeTextBox = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.countryComboBox = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.countyTextBox = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.townTextBox = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.address3TextBox = new System.Windows.Forms.TextBox();
			this.address2TextBox = new System.Windows.Forms.TextBox();
			this.address1TextBox = new System.Windows.Forms.TextBox();
			this.productKeyPanel = new System.Windows.Forms.Panel();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.ProductRegKeyPanel = new System.Windows.Forms.Panel();
			this.label16 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.productKey5TextBox = new System.Windows.Forms.TextBox();
			this.productKey4TextBox = new System.Windows.Forms.TextBox();
			this.productKey3TextBox = new System.Windows.Forms.TextBox();
			this.productKey2TextBox = new System.Windows.Forms.TextBox();
			this.productKey1TextBox = new System.Windows.Forms.TextBox();
			this.ImpInformationPanel = new System.Windows.Forms.Panel();
			this.label26 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.SysPinPanel = new System.Windows.Forms.Panel();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.txtPin = new System.Windows.Forms.TextBox();
			this.label32 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.lnkProductKeyLink1 = new System.Windows.Forms.LinkLabel();
			this.label30 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.lnkForgot = new System.Windows.Forms.LinkLabel();
			this.lnkProductkeyLink = new System.Windows.Forms.LinkLabel();
			this.lblProductkey = new System.Windows.Forms.Label();
			this.productKeyInfoLabel = new System.Windows.Forms.Label();
			this.userCredentialsPanel = new System.Windows.Forms.Panel();
			this.credentialsInfoLabel = new System.Windows.Forms.GroupBox();
			this.label25 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.userCredentialsInfoLabel = new System.Windows.Forms.Label();
			this.confirmPasswordLabel = new System.Windows.Forms.Label();
			this.lblPassword = new System.Windows.Forms.Label();
			this.lblUserName = new System.Windows.Forms.Label();
			this.confirmPasswordTextBox = new System.Windows.Forms.TextBox();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.userNameTextBox = new System.Windows.Forms.TextBox();
			this.finishPanel = new System.Windows.Forms.Panel();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.finishCreditsLabel = new System.Windows.Forms.Label();
			this.finishInfoLabel = new System.Windows.Forms.Label();
			this.controlsPanel.SuspendLayout();
			this.headerPanel.SuspendLayout();
			this.userInfoPanel.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.productKeyPanel.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.ProductRegKeyPanel.SuspendLayout();
			this.ImpInformationPanel.SuspendLayout();
			this.SysPinPanel.SuspendLayout();
			this.userCredentialsPanel.SuspendLayout();
			this.credentialsInfoLabel.SuspendLayout();
			this.finishPanel.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.SuspendLayout();
			// 
			// controlsPanel
			// 
			this.controlsPanel.Controls.Add(this.finishButton);
			this.controlsPanel.Controls.Add(this.nextButton);
			this.controlsPanel.Controls.Add(this.cancelButton);
			this.controlsPanel.Controls.Add(this.backButton);
			this.controlsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.controlsPanel.Location = new System.Drawing.Point(0, 567);
			this.controlsPanel.Name = "controlsPanel";
			this.controlsPanel.Size = new System.Drawing.Size(506, 40);
			this.controlsPanel.TabIndex = 0;
			// 
			// finishButton
			// 
			this.finishButton.Location = new System.Drawing.Point(336, 8);
			this.finishButton.Name = "finishButton";
			this.finishButton.TabIndex = 102;
			this.finishButton.Text = "&Finish";
			this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
			// 
			// nextButton
			// 
			this.nextButton.Location = new System.Drawing.Point(336, 8);
			this.nextButton.Name = "nextButton";
			this.nextButton.TabIndex = 101;
			this.nextButton.Text = "&Next >";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(416, 8);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 103;
			this.cancelButton.Text = "Cancel";
			// 
			// backButton
			// 
			this.backButton.Location = new System.Drawing.Point(256, 8);
			this.backButton.Name = "backButton";
			this.backButton.TabIndex = 100;
			this.backButton.Text = "< &Back";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// headerPanel
			// 
			this.headerPanel.BackColor = System.Drawing.SystemColors.Window;
			this.headerPanel.Controls.Add(this.panelInstructionsLabel);
			this.headerPanel.Controls.Add(this.panelNameLabel);
			this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.headerPanel.Location = new System.Drawing.Point(0, 0);
			this.headerPanel.Name = "headerPanel";
			this.headerPanel.Size = new System.Drawing.Size(506, 72);
			this.headerPanel.TabIndex = 1;
			// 
			// panelInstructionsLabel
			// 
			this.panelInstructionsLabel.Location = new System.Drawing.Point(24, 24);
			this.panelInstructionsLabel.Name = "panelInstructionsLabel";
			this.panelInstructionsLabel.Size = new System.Drawing.Size(480, 40);
			this.panelInstructionsLabel.TabIndex = 2;
			this.panelInstructionsLabel.Text = "Panel instructions label.";
			// 
			// panelNameLabel
			// 
			this.panelNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.panelNameLabel.Location = new System.Drawing.Point(16, 8);
			this.panelNameLabel.Name = "panelNameLabel";
			this.panelNameLabel.Size = new System.Drawing.Size(384, 16);
			this.panelNameLabel.TabIndex = 1;
			this.panelNameLabel.Text = "Panel Name Label";
			// 
			// userInfoPanel
			// 
			this.userInfoPanel.Controls.Add(this.groupBox6);
			this.userInfoPanel.Controls.Add(this.groupBox2);
			this.userInfoPanel.Controls.Add(this.groupBox3);
			this.userInfoPanel.Controls.Add(this.groupBox1);
			this.userInfoPanel.Location = new System.Drawing.Point(0, 72);
			this.userInfoPanel.Name = "userInfoPanel";
			this.userInfoPanel.Size = new System.Drawing.Size(504, 488);
			this.userInfoPanel.TabIndex = 2;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.marketSectorComboBox);
			this.groupBox6.Controls.Add(this.label19);
			this.groupBox6.Controls.Add(this.organisationTextBox);
			this.groupBox6.Controls.Add(this.label20);
			this.groupBox6.Location = new System.Drawing.Point(8, 104);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(488, 88);
			this.groupBox6.TabIndex = 49;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Organisation";
			// 
			// marketSectorComboBox
			// 
			this.marketSectorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.marketSectorComboBox.Location = new System.Drawing.Point(128, 54);
			this.marketSectorComboBox.Name = "marketSectorComboBox";
			this.marketSectorComboBox.Size = new System.Drawing.Size(272, 21);
			this.marketSectorComboBox.TabIndex = 53;
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(16, 56);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(80, 16);
			this.label19.TabIndex = 52;
			this.label19.Text = "Market &Sector:";
			// 
			// organisationTextBox
			// 
			this.organisationTextBox.Location = new System.Drawing.Point(128, 22);
			this.organisationTextBox.MaxLength = 64;
			this.organisationTextBox.Name = "organisationTextBox";
			this.organisationTextBox.Size = new System.Drawing.Size(256, 20);
			this.organisationTextBox.TabIndex = 51;
			this.organisationTextBox.Text = "textBox1";
			this.organisationTextBox.Enter += new System.EventHandler(this.organisationTextBox_Enter);
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(16, 24);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(112, 16);
			this.label20.TabIndex = 50;
			this.label20.Text = "&Organisation Name:";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.purchaseChannelComboBox);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Location = new System.Drawing.Point(8, 424);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(488, 56);
			this.groupBox2.TabIndex = 69;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Product";
			// 
			// purchaseChannelComboBox
			// 
			this.purchaseChannelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.purchaseChannelComboBox.Location = new System.Drawing.Point(184, 22);
			this.purchaseChannelComboBox.Name = "purchaseChannelComboBox";
			this.purchaseChannelComboBox.Size = new System.Drawing.Size(216, 21);
			this.purchaseChannelComboBox.TabIndex = 71;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(16, 24);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(168, 16);
			this.label11.TabIndex = 70;
			this.label11.Text = "&Where did you buy this product?";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label10);
			this.groupBox3.Controls.Add(this.mobileNumberTextBox);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Controls.Add(this.emailTextBox);
			this.groupBox3.Controls.Add(this.lastNameTextBox);
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Controls.Add(this.firstNameTextBox);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Location = new System.Drawing.Point(8, 8);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(488, 88);
			this.groupBox3.TabIndex = 40;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Identity";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(248, 58);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(120, 16);
			this.label10.TabIndex = 47;
			this.label10.Text = "&Mobile Phone Number:";
			// 
			// mobileNumberTextBox
			// 
			this.mobileNumberTextBox.Location = new System.Drawing.Point(368, 56);
			this.mobileNumberTextBox.MaxLength = 20;
			this.mobileNumberTextBox.Name = "mobileNumberTextBox";
			this.mobileNumberTextBox.Size = new System.Drawing.Size(104, 20);
			this.mobileNumberTextBox.TabIndex = 48;
			this.mobileNumberTextBox.Text = "8888888888888888";
			this.mobileNumberTextBox.Enter += new System.EventHandler(this.mobileNumberTextBox_Enter);
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(8, 58);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(88, 16);
			this.label6.TabIndex = 45;
			this.label6.Text = "&E-mail Address:";
			// 
			// emailTextBox
			// 
			this.emailTextBox.Location = new System.Drawing.Point(104, 56);
			this.emailTextBox.MaxLength = 64;
			this.emailTextBox.Name = "emailTextBox";
			this.emailTextBox.Size = new System.Drawing.Size(136, 20);
			this.emailTextBox.TabIndex = 46;
			this.emailTextBox.Text = "textBox1";
			this.emailTextBox.Enter += new System.EventHandler(this.emailTextBox_Enter);
			// 
			// lastNameTextBox
			// 
			this.lastNameTextBox.Location = new System.Drawing.Point(368, 22);
			this.lastNameTextBox.MaxLength = 32;
			this.lastNameTextBox.Name = "lastNameTextBox";
			this.lastNameTextBox.Size = new System.Drawing.Size(104, 20);
			this.lastNameTextBox.TabIndex = 44;
			this.lastNameTextBox.Text = "textBox1";
			this.lastNameTextBox.Enter += new System.EventHandler(this.lastNameTextBox_Enter);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(248, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 16);
			this.label2.TabIndex = 43;
			this.label2.Text = "&Last Name:";
			// 
			// firstNameTextBox
			// 
			this.firstNameTextBox.Location = new System.Drawing.Point(104, 22);
			this.firstNameTextBox.MaxLength = 32;
			this.firstNameTextBox.Name = "firstNameTextBox";
			this.firstNameTextBox.Size = new System.Drawing.Size(136, 20);
			this.firstNameTextBox.TabIndex = 42;
			this.firstNameTextBox.Text = "textBox1";
			this.firstNameTextBox.Enter += new System.EventHandler(this.firstNameTextBox_Enter);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 41;
			this.label1.Text = "First &Name:";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.postCodeTextBox);
			this.groupBox1.Controls.Add(this.label18);
			this.groupBox1.Controls.Add(this.countryComboBox);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.countyTextBox);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.townTextBox);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.address3TextBox);
			this.groupBox1.Controls.Add(this.address2TextBox);
			this.groupBox1.Controls.Add(this.address1TextBox);
			this.groupBox1.Location = new System.Drawing.Point(8, 200);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(488, 216);
			this.groupBox1.TabIndex = 54;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Address";
			// 
			// postCodeTextBox
			// 
			this.postCodeTextBox.Location = new System.Drawing.Point(128, 182);
			this.postCodeTextBox.MaxLength = 16;
			this.postCodeTextBox.Name = "postCodeTextBox";
			this.postCodeTextBox.Size = new System.Drawing.Size(80, 20);
			this.postCodeTextBox.TabIndex = 66;
			this.postCodeTextBox.Text = "WWWWWWWWWWWWWWWW";
			this.postCodeTextBox.Enter += new System.EventHandler(this.postCodeTextBox_Enter);
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(16, 184);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(80, 16);
			this.label18.TabIndex = 65;
			this.label18.Text = "&Post/Zip Code:";
			// 
			// countryComboBox
			// 
			this.countryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.countryComboBox.Location = new System.Drawing.Point(264, 182);
			this.countryComboBox.Name = "countryComboBox";
			this.countryComboBox.Size = new System.Drawing.Size(136, 21);
			this.countryComboBox.TabIndex = 68;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(216, 184);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(48, 16);
			this.label9.TabIndex = 67;
			this.label9.Text = "Countr&y:";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 152);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(80, 16);
			this.label8.TabIndex = 63;
			this.label8.Text = "&County/State:";
			// 
			// countyTextBox
			// 
			this.countyTextBox.Location = new System.Drawing.Point(128, 150);
			this.countyTextBox.MaxLength = 64;
			this.countyTextBox.Name = "countyTextBox";
			this.countyTextBox.Size = new System.Drawing.Size(256, 20);
			this.countyTextBox.TabIndex = 64;
			this.countyTextBox.Text = "textBox1";
			this.countyTextBox.Enter += new System.EventHandler(this.countyTextBox_Enter);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 120);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 16);
			this.label7.TabIndex = 61;
			this.label7.Text = "&Town/City:";
			// 
			// townTextBox
			// 
			this.townTextBox.Location = new System.Drawing.Point(128, 118);
			this.townTextBox.MaxLength = 64;
			this.townTextBox.Name = "townTextBox";
			this.townTextBox.Size = new System.Drawing.Size(256, 20);
			this.townTextBox.TabIndex = 62;
			this.townTextBox.Text = "textBox1";
			this.townTextBox.Enter += new System.EventHandler(this.townTextBox_Enter);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 88);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(40, 16);
			this.label5.TabIndex = 59;
			this.label5.Text = "Line &3:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(40, 16);
			this.label4.TabIndex = 55;
			this.label4.Text = "Line &1:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(40, 16);
			this.label3.TabIndex = 57;
			this.label3.Text = "Line &2:";
			// 
			// address3TextBox
			// 
			this.address3TextBox.Location = new System.Drawing.Point(128, 86);
			this.address3TextBox.MaxLength = 64;
			this.address3TextBox.Name = "address3TextBox";
			this.address3TextBox.Size = new System.Drawing.Size(256, 20);
			this.address3TextBox.TabIndex = 60;
			this.address3TextBox.Text = "textBox1";
			this.address3TextBox.Enter += new System.EventHandler(this.address3TextBox_Enter);
			// 
			// address2TextBox
			// 
			this.address2TextBox.Location = new System.Drawing.Point(128, 54);
			this.address2TextBox.MaxLength = 64;
			this.address2TextBox.Name = "address2TextBox";
			this.address2TextBox.Size = new System.Drawing.Size(256, 20);
			this.address2TextBox.TabIndex = 58;
			this.address2TextBox.Text = "textBox1";
			this.address2TextBox.Enter += new System.EventHandler(this.address2TextBox_Enter);
			// 
			// address1TextBox
			// 
			this.address1TextBox.Location = new System.Drawing.Point(128, 22);
			this.address1TextBox.MaxLength = 64;
			this.address1TextBox.Name = "address1TextBox";
			this.address1TextBox.Size = new System.Drawing.Size(256, 20);
			this.address1TextBox.TabIndex = 56;
			this.address1TextBox.Text = "textBox1";
			this.address1TextBox.Enter += new System.EventHandler(this.address1TextBox_Enter);
			// 
			// productKeyPanel
			// 
			this.productKeyPanel.Controls.Add(this.groupBox4);
			this.productKeyPanel.Location = new System.Drawing.Point(0, 72);
			this.productKeyPanel.Name = "productKeyPanel";
			this.productKeyPanel.Size = new System.Drawing.Size(504, 488);
			this.productKeyPanel.TabIndex = 3;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.ProductRegKeyPanel);
			this.groupBox4.Controls.Add(this.ImpInformationPanel);
			this.groupBox4.Controls.Add(this.SysPinPanel);
			this.groupBox4.Controls.Add(this.label28);
			this.groupBox4.Controls.Add(this.lnkForgot);
			this.groupBox4.Controls.Add(this.lnkProductkeyLink);
			this.groupBox4.Controls.Add(this.lblProductkey);
			this.groupBox4.Controls.Add(this.productKeyInfoLabel);
			this.groupBox4.Location = new System.Drawing.Point(8, 8);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(488, 472);
			this.groupBox4.TabIndex = 0;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Product Key";
			// 
			// ProductRegKeyPanel
			// 
			this.ProductRegKeyPanel.Controls.Add(this.label16);
			this.ProductRegKeyPanel.Controls.Add(this.label15);
			this.ProductRegKeyPanel.Controls.Add(this.label14);
			this.ProductRegKeyPanel.Controls.Add(this.label13);
			this.ProductRegKeyPanel.Controls.Add(this.label12);
			this.ProductRegKeyPanel.Controls.Add(this.productKey5TextBox);
			this.ProductRegKeyPanel.Controls.Add(this.productKey4TextBox);
			this.ProductRegKeyPanel.Controls.Add(this.productKey3TextBox);
			this.ProductRegKeyPanel.Controls.Add(this.productKey2TextBox);
			this.ProductRegKeyPanel.Controls.Add(this.productKey1TextBox);
			this.ProductRegKeyPanel.Location = new System.Drawing.Point(8, 72);
			this.ProductRegKeyPanel.Name = "ProductRegKeyPanel";
			this.ProductRegKeyPanel.Size = new System.Drawing.Size(470, 45);
			this.ProductRegKeyPanel.TabIndex = 38;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(8, 14);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(72, 16);
			this.label16.TabIndex = 1;
			this.label16.Text = "&Product Key:";
			// 
			// label15
			// 
			this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label15.Location = new System.Drawing.Point(312, 6);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(16, 32);
			this.label15.TabIndex = 21;
			this.label15.Text = "-";
			// 
			// label14
			// 
			this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label14.Location = new System.Drawing.Point(256, 6);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(16, 32);
			this.label14.TabIndex = 20;
			this.label14.Text = "-";
			// 
			// label13
			// 
			this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label13.Location = new System.Drawing.Point(200, 6);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(16, 32);
			this.label13.TabIndex = 18;
			this.label13.Text = "-";
			// 
			// label12
			// 
			this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label12.Location = new System.Drawing.Point(144, 6);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(16, 32);
			this.label12.TabIndex = 17;
			this.label12.Text = "-";
			// 
			// productKey5TextBox
			// 
			this.productKey5TextBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.productKey5TextBox.Location = new System.Drawing.Point(330, 14);
			this.productKey5TextBox.MaxLength = 12;
			this.productKey5TextBox.Name = "productKey5TextBox";
			this.productKey5TextBox.Size = new System.Drawing.Size(96, 21);
			this.productKey5TextBox.TabIndex = 6;
			this.productKey5TextBox.Text = "123456789012";
			this.productKey5TextBox.Enter += new System.EventHandler(this.productKey5TextBox_Enter);
			// 
			// productKey4TextBox
			// 
			this.productKey4TextBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.productKey4TextBox.Location = new System.Drawing.Point(274, 14);
			this.productKey4TextBox.MaxLength = 4;
			this.productKey4TextBox.Name = "productKey4TextBox";
			this.productKey4TextBox.Size = new System.Drawing.Size(40, 21);
			this.productKey4TextBox.TabIndex = 5;
			this.productKey4TextBox.Text = "1234";
			this.productKey4TextBox.Enter += new System.EventHandler(this.productKey4TextBox_Enter);
			// 
			// productKey3TextBox
			// 
			this.productKey3TextBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.productKey3TextBox.Location = new System.Drawing.Point(218, 14);
			this.productKey3TextBox.MaxLength = 4;
			this.productKey3TextBox.Name = "productKey3TextBox";
			this.productKey3TextBox.Size = new System.Drawing.Size(40, 21);
			this.productKey3TextBox.TabIndex = 4;
			this.productKey3TextBox.Text = "1234";
			this.productKey3TextBox.Enter += new System.EventHandler(this.productKey3TextBox_Enter);
			// 
			// productKey2TextBox
			// 
			this.productKey2TextBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.productKey2TextBox.Location = new System.Drawing.Point(162, 14);
			this.productKey2TextBox.MaxLength = 4;
			this.productKey2TextBox.Name = "productKey2TextBox";
			this.productKey2TextBox.Size = new System.Drawing.Size(40, 21);
			this.productKey2TextBox.TabIndex = 3;
			this.productKey2TextBox.Text = "1234";
			this.productKey2TextBox.Enter += new System.EventHandler(this.productKey2TextBox_Enter);
			// 
			// productKey1TextBox
			// 
			this.productKey1TextBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.productKey1TextBox.Location = new System.Drawing.Point(82, 14);
			this.productKey1TextBox.MaxLength = 8;
			this.productKey1TextBox.Name = "productKey1TextBox";
			this.productKey1TextBox.Size = new System.Drawing.Size(64, 21);
			this.productKey1TextBox.TabIndex = 2;
			this.productKey1TextBox.Text = "12345678";
			this.productKey1TextBox.Enter += new System.EventHandler(this.productKey1TextBox_Enter);
			// 
			// ImpInformationPanel
			// 
			this.ImpInformationPanel.Controls.Add(this.label26);
			this.ImpInformationPanel.Controls.Add(this.label27);
			this.ImpInformationPanel.Location = new System.Drawing.Point(7, 128);
			this.ImpInformationPanel.Name = "ImpInformationPanel";
			this.ImpInformationPanel.Size = new System.Drawing.Size(470, 81);
			this.ImpInformationPanel.TabIndex = 37;
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(13, 32);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(441, 40);
			this.label26.TabIndex = 22;
			this.label26.Text = "Your Product Key uniquely identifies your licensed copy of this product. Never di" +
				"sclose your Product Key to anyone else. Failure to observe this condition of use" +
				" will invalidate your licence agreement.";
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(6, 9);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(159, 18);
			this.label27.TabIndex = 23;
			this.label27.Text = "IMPORTANT INFORMATION:";
			// 
			// SysPinPanel
			// 
			this.SysPinPanel.Controls.Add(this.txtEmail);
			this.SysPinPanel.Controls.Add(this.txtPin);
			this.SysPinPanel.Controls.Add(this.label32);
			this.SysPinPanel.Controls.Add(this.label31);
			this.SysPinPanel.Controls.Add(this.label33);
			this.SysPinPanel.Controls.Add(this.label29);
			this.SysPinPanel.Controls.Add(this.lnkProductKeyLink1);
			this.SysPinPanel.Controls.Add(this.label30);
			this.SysPinPanel.Location = new System.Drawing.Point(8, 216);
			this.SysPinPanel.Name = "SysPinPanel";
			this.SysPinPanel.Size = new System.Drawing.Size(470, 147);
			this.SysPinPanel.TabIndex = 36;
			// 
			// txtEmail
			// 
			this.txtEmail.Location = new System.Drawing.Point(112, 78);
			this.txtEmail.MaxLength = 100;
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Size = new System.Drawing.Size(127, 20);
			this.txtEmail.TabIndex = 32;
			this.txtEmail.Text = "";
			// 
			// txtPin
			// 
			this.txtPin.Location = new System.Drawing.Point(112, 112);
			this.txtPin.MaxLength = 4;
			this.txtPin.Name = "txtPin";
			this.txtPin.Size = new System.Drawing.Size(57, 20);
			this.txtPin.TabIndex = 33;
			this.txtPin.Text = "";
			// 
			// label32
			// 
			this.label32.Location = new System.Drawing.Point(15, 116);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(67, 14);
			this.label32.TabIndex = 31;
			this.label32.Text = "Pin Number:";
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(14, 80);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(85, 16);
			this.label31.TabIndex = 30;
			this.label31.Text = "Mobile Number:";
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(10, 31);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(425, 29);
			this.label33.TabIndex = 35;
			this.label33.Text = "you can use that for activation. Just enter your email address on which you recei" +
				"ved the pin number and enter the pin number and click on Next button.";
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(10, 15);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(42, 13);
			this.label29.TabIndex = 28;
			this.label29.Text = "NOTE:";
			// 
			// lnkProductKeyLink1
			// 
			this.lnkProductKeyLink1.Location = new System.Drawing.Point(354, 15);
			this.lnkProductKeyLink1.Name = "lnkProductKeyLink1";
			this.lnkProductKeyLink1.Size = new System.Drawing.Size(95, 14);
			this.lnkProductKeyLink1.TabIndex = 34;
			this.lnkProductKeyLink1.TabStop = true;
			this.lnkProductKeyLink1.Text = "Registered Online";
			this.lnkProductKeyLink1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkProductKeyLink1_LinkClicked);
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(50, 15);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(316, 14);
			this.label30.TabIndex = 29;
			this.label30.Text = "If you have received a 4 digit System Generated Pin when you ";
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(8, 395);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(421, 15);
			this.label28.TabIndex = 27;
			this.label28.Text = "If you have already registered e-txt and forgotten your registration details, the" +
				"n click";
			// 
			// lnkForgot
			// 
			this.lnkForgot.Location = new System.Drawing.Point(8, 410);
			this.lnkForgot.Name = "lnkForgot";
			this.lnkForgot.Size = new System.Drawing.Size(140, 19);
			this.lnkForgot.TabIndex = 26;
			this.lnkForgot.TabStop = true;
			this.lnkForgot.Text = "Forgot Registration Details";
			this.lnkForgot.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkForgot_LinkClicked);
			// 
			// lnkProductkeyLink
			// 
			this.lnkProductkeyLink.Location = new System.Drawing.Point(366, 439);
			this.lnkProductkeyLink.Name = "lnkProductkeyLink";
			this.lnkProductkeyLink.Size = new System.Drawing.Size(64, 23);
			this.lnkProductkeyLink.TabIndex = 25;
			this.lnkProductkeyLink.TabStop = true;
			this.lnkProductkeyLink.Text = "Click Here";
			this.lnkProductkeyLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkProductkeyLink_LinkClicked);
			// 
			// lblProductkey
			// 
			this.lblProductkey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblProductkey.Location = new System.Drawing.Point(7, 439);
			this.lblProductkey.Name = "lblProductkey";
			this.lblProductkey.Size = new System.Drawing.Size(357, 23);
			this.lblProductkey.TabIndex = 24;
			this.lblProductkey.Text = "NOTE: To obtain a product key if you haven\'t already received one,";
			// 
			// productKeyInfoLabel
			// 
			this.productKeyInfoLabel.Location = new System.Drawing.Point(16, 32);
			this.productKeyInfoLabel.Name = "productKeyInfoLabel";
			this.productKeyInfoLabel.Size = new System.Drawing.Size(472, 32);
			this.productKeyInfoLabel.TabIndex = 11;
			this.productKeyInfoLabel.Text = "Type the 32 character Product Key that was supplied with your product into the b" +
				"oxes below. Blah blah blah.";
			// 
			// userCredentialsPanel
			// 
			this.userCredentialsPanel.Controls.Add(this.credentialsInfoLabel);
			this.userCredentialsPanel.Location = new System.Drawing.Point(0, 72);
			this.userCredentialsPanel.Name = "userCredentialsPanel";
			this.userCredentialsPanel.Size = new System.Drawing.Size(504, 488);
			this.userCredentialsPanel.TabIndex = 4;
			// 
			// credentialsInfoLabel
			// 
			this.credentialsInfoLabel.Controls.Add(this.label25);
			this.credentialsInfoLabel.Controls.Add(this.label24);
			this.credentialsInfoLabel.Controls.Add(this.label23);
			this.credentialsInfoLabel.Controls.Add(this.label22);
			this.credentialsInfoLabel.Controls.Add(this.label21);
			this.credentialsInfoLabel.Controls.Add(this.label17);
			this.credentialsInfoLabel.Controls.Add(this.userCredentialsInfoLabel);
			this.credentialsInfoLabel.Controls.Add(this.confirmPasswordLabel);
			this.credentialsInfoLabel.Controls.Add(this.lblPassword);
			this.credentialsInfoLabel.Controls.Add(this.lblUserName);
			this.credentialsInfoLabel.Controls.Add(this.confirmPasswordTextBox);
			this.credentialsInfoLabel.Controls.Add(this.passwordTextBox);
			this.credentialsInfoLabel.Controls.Add(this.userNameTextBox);
			this.credentialsInfoLabel.Location = new System.Drawing.Point(8, 8);
			this.credentialsInfoLabel.Name = "credentialsInfoLabel";
			this.credentialsInfoLabel.Size = new System.Drawing.Size(488, 472);
			this.credentialsInfoLabel.TabIndex = 20;
			this.credentialsInfoLabel.TabStop = false;
			this.credentialsInfoLabel.Text = "User Name and Password";
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(8, 240);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(437, 31);
			this.label25.TabIndex = 18;
			this.label25.Text = "Never disclose your user name or password to anyone else. Failure to observe thi" +
				"s condition of use will invalidate your licence agreement.";
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(8, 179);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(159, 18);
			this.label24.TabIndex = 17;
			this.label24.Text = "IMPORTANT INFORMATION:";
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(8, 201);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(433, 31);
			this.label23.TabIndex = 16;
			this.label23.Text = "Do not forget your user name and password, as you will need these if re-install" +
				"ing this product, or when accessing other Melbevik services.";
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(226, 140);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(216, 16);
			this.label22.TabIndex = 15;
			this.label22.Text = "Note that your password is case senstive.";
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(226, 108);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(260, 16);
			this.label21.TabIndex = 14;
			this.label21.Text = "(8 to 16 characters long, letters and numbers only.)";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(226, 77);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(260, 16);
			this.label17.TabIndex = 13;
			this.label17.Text = "(6 to 16 characters long, letters and numbers only.)";
			// 
			// userCredentialsInfoLabel
			// 
			this.userCredentialsInfoLabel.Location = new System.Drawing.Point(8, 32);
			this.userCredentialsInfoLabel.Name = "userCredentialsInfoLabel";
			this.userCredentialsInfoLabel.Size = new System.Drawing.Size(472, 32);
			this.userCredentialsInfoLabel.TabIndex = 12;
			this.userCredentialsInfoLabel.Text = "Type your user name and password into the boxes below.";
			// 
			// confirmPasswordLabel
			// 
			this.confirmPasswordLabel.Location = new System.Drawing.Point(16, 140);
			this.confirmPasswordLabel.Name = "confirmPasswordLabel";
			this.confirmPasswordLabel.Size = new System.Drawing.Size(100, 16);
			this.confirmPasswordLabel.TabIndex = 25;
			this.confirmPasswordLabel.Text = "&Confirm Password:";
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(16, 108);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(64, 16);
			this.lblPassword.TabIndex = 23;
			this.lblPassword.Text = "&Password:";
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(16, 76);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(64, 16);
			this.lblUserName.TabIndex = 21;
			this.lblUserName.Text = "&User Name:";
			// 
			// confirmPasswordTextBox
			// 
			this.confirmPasswordTextBox.Location = new System.Drawing.Point(116, 138);
			this.confirmPasswordTextBox.MaxLength = 16;
			this.confirmPasswordTextBox.Name = "confirmPasswordTextBox";
			this.confirmPasswordTextBox.PasswordChar = '*';
			this.confirmPasswordTextBox.Size = new System.Drawing.Size(76, 20);
			this.confirmPasswordTextBox.TabIndex = 26;
			this.confirmPasswordTextBox.Text = "WWWWWWWWWWWWWWWW";
			this.confirmPasswordTextBox.Enter += new System.EventHandler(this.confirmPasswordTextBox_Enter);
			// 
			// passwordTextBox
			// 
			this.passwordTextBox.Location = new System.Drawing.Point(116, 106);
			this.passwordTextBox.MaxLength = 16;
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.PasswordChar = '*';
			this.passwordTextBox.Size = new System.Drawing.Size(76, 20);
			this.passwordTextBox.TabIndex = 24;
			this.passwordTextBox.Text = "WWWWWWWWWWWWWWWW";
			this.passwordTextBox.Enter += new System.EventHandler(this.passwordTextBox_Enter);
			// 
			// userNameTextBox
			// 
			this.userNameTextBox.Location = new System.Drawing.Point(116, 74);
			this.userNameTextBox.MaxLength = 16;
			this.userNameTextBox.Name = "userNameTextBox";
			this.userNameTextBox.Size = new System.Drawing.Size(104, 20);
			this.userNameTextBox.TabIndex = 22;
			this.userNameTextBox.Text = "MOOBAR64abMOO";
			this.userNameTextBox.Enter += new System.EventHandler(this.userNameTextBox_Enter);
			// 
			// finishPanel
			// 
			this.finishPanel.Controls.Add(this.groupBox5);
			this.finishPanel.Location = new System.Drawing.Point(0, 72);
			this.finishPanel.Name = "finishPanel";
			this.finishPanel.Size = new System.Drawing.Size(504, 488);
			this.finishPanel.TabIndex = 5;
			this.finishPanel.Visible = false;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.finishCreditsLabel);
			this.groupBox5.Controls.Add(this.finishInfoLabel);
			this.groupBox5.Location = new System.Drawing.Point(8, 8);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(488, 472);
			this.groupBox5.TabIndex = 0;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Information";
			// 
			// finishCreditsLabel
			// 
			this.finishCreditsLabel.Location = new System.Drawing.Point(16, 64);
			this.finishCreditsLabel.Name = "finishCreditsLabel";
			this.finishCreditsLabel.Size = new System.Drawing.Size(104, 24);
			this.finishCreditsLabel.TabIndex = 1;
			this.finishCreditsLabel.Text = "label28";
			// 
			// finishInfoLabel
			// 
			this.finishInfoLabel.Location = new System.Drawing.Point(16, 32);
			this.finishInfoLabel.Name = "finishInfoLabel";
			this.finishInfoLabel.Size = new System.Drawing.Size(456, 16);
			this.finishInfoLabel.TabIndex = 0;
			this.finishInfoLabel.Text = "This product is now activated and your details have been registered.";
			// 
			// ProductActivationWizardDialog
			// 
			this.AcceptButton = this.finishButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(506, 607);
			this.Controls.Add(this.controlsPanel);
			this.Controls.Add(this.headerPanel);
			this.Controls.Add(this.productKeyPanel);
			this.Controls.Add(this.finishPanel);
			this.Controls.Add(this.userInfoPanel);
			this.Controls.Add(this.userCredentialsPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProductActivationWizardDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Product Activation Wizard";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ProductActivationWizardDialog_Closing);
			this.Load += new System.EventHandler(this.ProductRegistrationWizardDialog_Load);
			this.controlsPanel.ResumeLayout(false);
			this.headerPanel.ResumeLayout(false);
			this.userInfoPanel.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.productKeyPanel.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.ProductRegKeyPanel.ResumeLayout(false);
			this.ImpInformationPanel.ResumeLayout(false);
			this.SysPinPanel.ResumeLayout(false);
			this.userCredentialsPanel.ResumeLayout(false);
			this.credentialsInfoLabel.ResumeLayout(false);
			this.finishPanel.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.Panel controlsPanel;
		private System.Windows.Forms.Panel headerPanel;
		private System.Windows.Forms.Label panelNameLabel;
		private System.Windows.Forms.Label panelInstructionsLabel;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Button finishButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Panel userInfoPanel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox address3TextBox;
		private System.Windows.Forms.TextBox address2TextBox;
		private System.Windows.Forms.TextBox address1TextBox;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TextBox lastNameTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox firstNameTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox townTextBox;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox countyTextBox;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ComboBox countryComboBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox emailTextBox;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox mobileNumberTextBox;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ComboBox purchaseChannelComboBox;
		private System.Windows.Forms.Panel productKeyPanel;
		private System.Windows.Forms.Panel userCredentialsPanel;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox userNameTextBox;
		private System.Windows.Forms.TextBox passwordTextBox;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox productKey5TextBox;
		private System.Windows.Forms.TextBox productKey4TextBox;
		private System.Windows.Forms.TextBox productKey3TextBox;
		private System.Windows.Forms.TextBox productKey2TextBox;
		private System.Windows.Forms.TextBox productKey1TextBox;
		private System.Windows.Forms.TextBox confirmPasswordTextBox;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox postCodeTextBox;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.TextBox organisationTextBox;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.ComboBox marketSectorComboBox;
		private System.Windows.Forms.Label confirmPasswordLabel;
		private System.Windows.Forms.Label productKeyInfoLabel;
		private System.Windows.Forms.GroupBox credentialsInfoLabel;
		private System.Windows.Forms.Label userCredentialsInfoLabel;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Panel finishPanel;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label finishInfoLabel;
		private System.Windows.Forms.Label finishCreditsLabel;
		private System.Windows.Forms.LinkLabel lnkProductkeyLink;
		private System.Windows.Forms.Label lblProductkey;
		private System.Windows.Forms.LinkLabel lnkForgot;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.TextBox txtEmail;
		private System.Windows.Forms.TextBox txtPin;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.LinkLabel lnkProductKeyLink1;
		private System.Windows.Forms.Panel ProductRegKeyPanel;
		private System.Windows.Forms.Panel ImpInformationPanel;
		private System.Windows.Forms.Panel SysPinPanel;

		#region IInternetConnectionClient Members

		/// <summary>
		/// Hands this dialog to the connection as its IWin32Window owner.
		/// </summary>
		public IWin32Window IInternetConnectionClient_Owner
		{
			get { return this; }
		}



		/// <summary>
		/// Builds the connection with this dialog as its client on first use, then returns the same
		/// instance for the rest of the dialog's life.
		/// </summary>
		private InternetConnection InternetConnection
		{
			get 
			{
				if (internetConnection == null) 
				{
					internetConnection = new InternetConnection(this);
				}

				return internetConnection;
			}

		}

		#endregion
		/// <summary>
		/// Shown by both browser links when DetermineConnectedState reports no connection.
		/// </summary>
		string strInterntNotAvailableMsg="Could not connect to Internet. Please try again later.\nIf e-txt can not connect to the Internet, please configure your firewall to allow e-txt access.";
		private void lnkProductkeyLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			OpenBrowserForProductKey();
		}

		private void lnkProductKeyLink1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			OpenBrowserForProductKey();
		}
		private void lnkForgot_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Checks connectivity first. When connected, it opens frmBrowse modally at 640 by 300
			// on a page under the config's baseURL setting.
			bool ConState = Melbevik.SmsPress.InternetConnection.DetermineConnectedState();
			if(ConState)
			{
				frmBrowse br = new frmBrowse();
				br.url=System.Configuration.ConfigurationSettings.AppSettings["baseURL"].Trim() + "extranet/support/forgotpwd.aspx";
				br.WindowState=FormWindowState.Normal;
				br.Height=300;
				br.Width=640;
				br.ShowDialog();
			}
			else
			{
				App.Instance.UserInfo(this,strInterntNotAvailableMsg);
			}
		}

		/// <summary>
		/// Both product-key links use this method, and the chosen URL is shown in a maximized
		/// frmBrowse opened modally.
		/// </summary>
		private void OpenBrowserForProductKey()
		{
			bool ConState = Melbevik.SmsPress.InternetConnection.DetermineConnectedState();
			if(ConState)
			{
				frmBrowse br = new frmBrowse();
				if(System.Configuration.ConfigurationSettings.AppSettings["ProductKeyUrl"] !=null)
				{
					string etxUrl = System.Configuration.ConfigurationSettings.AppSettings["ProductKeyUrl"].Trim();
					// A configured ProductKeyUrl is used only if it names the registration page.
					// Otherwise, and likewise when the setting is absent, the URL is built from
					// the registry baseURL plus that page's path and written back under
					// ProductKeyUrl.
					if(etxUrl.IndexOf("registeremail.htm")==-1)//if not exist
					{
						//default url
						etxUrl = RegistryManager.Instance.GetStringValue("baseURL","http://dmp.example/","") + 
						"etxtwreg/registeremail.htm?source=etxt";
						RegistryManager.Instance.writeIntoFile("ProductKeyUrl",etxUrl);
					}
					br.url=etxUrl;
				}
				else
				{
					//default url
					br.url = RegistryManager.Instance.GetStringValue("baseURL","http://dmp.example/","") + 
								"etxtwreg/registeremail.htm?source=etxt";
					RegistryManager.Instance.writeIntoFile("ProductKeyUrl",br.url);
				}
				br.WindowState=FormWindowState.Maximized;
				br.ShowDialog();
			}
			else
			{
				App.Instance.UserInfo(this,strInterntNotAvailableMsg);
			}
		}

	}
}
