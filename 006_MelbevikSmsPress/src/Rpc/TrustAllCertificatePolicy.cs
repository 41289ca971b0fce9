/*
 * Supplies a certificate policy callback that accepts a server certificate only when the reported
 * problem code is zero.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Melbevik.SmsPress.Rpc
{
	public class TrustAllCertificatePolicy : ICertificatePolicy
	{
		public TrustAllCertificatePolicy()
		{
		}
		
		public bool CheckValidationResult(ServicePoint sp, X509Certificate cert, WebRequest request, int problem)
		{
			return problem == 0;
		}

	}
}
