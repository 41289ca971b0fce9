namespace Melbevik.SmsPress
{
	/// <summary>
	/// A pack of message credits offered for sale (UserSmsMTCreditsGet): Quantity credits at
	/// Amount each, bought by its billing Code. VATRate is a multiplier (1.175 for 17.5% VAT).
	/// </summary>
	public class SmsMTCreditsProduct
	{
		public SmsMTCreditsProduct(string name, int quantity, string code, decimal amount)
		{
			this.name = name;
			this.quantity = quantity;
			this.code = code;
			this.amount = amount;
		}

		public int Quantity
		{
			get
			{
				return quantity;
			}
		}

		public string Code
		{
			get
			{
				return code;
			}
		}

		/// <summary>
		/// The price of one credit, without VAT.
		/// </summary>
		public decimal Amount
		{
			get
			{
				return amount;
			}
		}

		public string AmountText
		{
			get
			{
				return amount.ToString();
			}
		}

		/// <summary>
		/// The price of the pack, without VAT.
		/// </summary>
		public string TotalAmountText
		{
			get
			{
				return TotalAmount.ToString("f2");
			}
		}

		public decimal VATRate
		{
			get
			{
				return vatRate;
			}
			set
			{
				vatRate = value;
			}
		}

		public decimal VATAmount
		{
			get
			{
				return TotalAmount * (vatRate - 1);
			}
		}

		/// <summary>
		/// The price of the pack, VAT included.
		/// </summary>
		public decimal AmountInclVat
		{
			get
			{
				return TotalAmount * vatRate;
			}
		}

		public override string ToString()
		{
			return name;
		}

		private decimal TotalAmount
		{
			get
			{
				return amount * quantity;
			}
		}

		private string name;
		private int quantity;
		private string code;
		private decimal amount;
		private decimal vatRate = 1;
	}
}
