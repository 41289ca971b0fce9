/*
 * Buys SMS credits through a remote call. When online, it sends the current user's name and
 * password together with the product, card and currency id. It then copies the credits bought,
 * credits remaining and order amount into public fields for the caller to read after Execute. When
 * offline, it shows the connection error and leaves those fields unchanged.
 */
using System.Windows.Forms;
using Melbevik.SmsPress.Rpc;


namespace Melbevik.SmsPress
{
	public class CmdUserSmsMTCreditsBuy : ICmd
	{
		UserCreditCard card;

		SmsMTCreditsProduct product;
		InternetConnection internetconnection;
       
		BuyCreditsWizardDialog frm;


		public int smsMTCreditsBought;
		public int smsMTCreditsRemaining;
		public decimal orderAmount;

        /// <summary>
        /// Stays 0 when the constructor without a currency id is used.
        /// </summary>
        int currencyid = 0;

		public CmdUserSmsMTCreditsBuy(BuyCreditsWizardDialog frmBuyCredit, UserCreditCard cc, SmsMTCreditsProduct Product, InternetConnection internetConnection)
		{
			this.frm = frmBuyCredit;
			this.card = cc;
			this.product = Product;
            this.internetconnection = internetConnection;
		}

        public CmdUserSmsMTCreditsBuy(BuyCreditsWizardDialog frmBuyCredit, UserCreditCard cc, SmsMTCreditsProduct Product, int currencyid, InternetConnection internetConnection)
        {
            this.frm = frmBuyCredit;
            this.card = cc;
            this.product = Product;
            this.internetconnection = internetConnection;
            this.currencyid = currencyid;
        }

        public void Execute()
		{
			if (InternetConnection.DetermineConnectedState())
			{
				//do the remoting call
				RpcUserSmsMTCreditsBuy rpcObj = new RpcUserSmsMTCreditsBuy(frm ,internetconnection);
                // Inputs must be set before Invoke, and outputs can be read only after Invoke has
                // returned.
                rpcObj.SetInputParameters(App.Instance.User.UserName, App.Instance.User.Password, product, card, currencyid);
				rpcObj.Invoke();
				rpcObj.GetOutputParameters(out smsMTCreditsBought, out smsMTCreditsRemaining, out orderAmount);
			}
			else
			{
				MessageBox.Show(App.InternetConnectionErrorMessage);
			}
		}
	}
}
