using System; using System.Data;
namespace Melbevik.SmsPress.wks20 { public enum TestStatusType { A } }
class S { static void Main() {
 var s = new Melbevik.SmsPress.wks20.MOService(); s.Url = "http://127.0.0.1:18086/services/moservice.asmx";
 Console.WriteLine("info '" + s.GetUserMOAccountInfo("alice01", "secret1") + "'");
 DataSet plans = s.GetMOAccountListWithVer("alice01", "secret1", "ETMO", "5.0.0");
 Console.WriteLine("plans " + plans.Tables[0].Rows.Count + " " + plans.Tables[0].Select("BillingProductId=2")[0]["title"] + " " + plans.Tables[0].Rows[1]["SetupFee"]);
 DataSet n, k; string r = s.GetAvailableMONumbers(2, "DED", "", "alice01", "secret1", out n, out k);
 Console.WriteLine(r + " " + n.Tables[0].Rows.Count + " " + n.Tables[0].Rows[0]["originator"] + " " + n.Tables[0].Rows[0]["id"] + " kw " + k.Tables.Count);
 r = s.GetAvailableMONumbers(1, "SHA", "", "alice01", "secret1", out n, out k); Console.WriteLine(r);
 var pi = new Melbevik.SmsPress.wks20.PaymentInfo(); pi.CardHolder = "A"; pi.Amount = 1.5m;
 Console.WriteLine(s.AssignMONumberWithVerCCV(2, "", "DED", 2, pi, "alice01", "secret1", "5.0.0", "123"));
 Console.WriteLine(s.PlaceMORequestWithVerCCV(2, "a@b.c", "1", "", pi, "alice01", "secret1", "5.0.0", "123"));
 try { s.GetUserMOAccountInfo("alice01", "bad"); } catch (Exception ex) { Console.WriteLine(ex.GetType().Name + ": " + ex.Message); }
}}
