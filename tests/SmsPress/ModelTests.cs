/*
 * Checks the number, pricing and recipient-line rules of the model classes with small fixed
 * inputs. The country rules come from a static table on Msisdn, so each test that reads them first
 * calls UseInstalledCountries and refills that table itself. The segment test opens the test
 * database and initializes the merge fields before it calls App.Instance.
 */
using System.Data;
using System.Globalization;
using Melbevik.SmsPress;
using Xunit;

namespace Tests.SmsPress
{
    public class ModelTests
    {
        // The countries the database is installed with (DatabaseInstall.cs, t_country).
        private static void UseInstalledCountries()
        {
            // The columns are untyped, so every cell is a string, and rows give their values in
            // column order.
            DataTable countries = new DataTable("t_country");
            foreach (string column in new string[] { "country_name", "country_code", "localcheckexpr", "icheckexpr", "replaceexpr" })
                countries.Columns.Add(column);
            // The International row has an empty country code and the same check for both local
            // and international forms.
            countries.Rows.Add("International", "", @"^[1-9]\d{7,14}$", @"^[1-9]\d{7,14}$", "");
            // The UK local form is 07 plus nine digits. The tests below expect 07700900123 to
            // become 447700900123, which is the leading 0 dropped and 44 put in front.
            countries.Rows.Add("UK", "44", @"^07\d{9}$", @"^447\d{9}$", "^0");
            countries.Rows.Add("USA", "1", @"^[123456789]\d{9}$", @"^1[123456789]\d{9}$", "");
            countries.Rows.Add("India", "91", @"^9\d{9}$", @"^919\d{9}$", "");
            // This replaces the shared static table, so any test that calls this sees exactly
            // these four countries.
            Msisdn.dtCountry = countries;
        }

        [Theory]
        [InlineData("44", "07700900123", "447700900123")]
        [InlineData("1", "2025550123", "12025550123")]
        [InlineData("91", "9812345678", "919812345678")]
        public void LocalNumberBecomesInternationalPerCountry(string countryCode, string local, string international)
        {
            UseInstalledCountries();
            // The local form must pass the country's own check before it is turned into the
            // international form.
            Assert.True(Msisdn.ValidateLocal(local, countryCode));
            Assert.Equal(international, Msisdn.GetInternationalFormat(local, countryCode));
        }

        [Fact]
        public void LocalCheckRefusesOtherFormsAndUnknownCountries()
        {
            UseInstalledCountries();
            // The international form fails the UK local check, because that check requires a
            // leading 07.
            Assert.False(Msisdn.ValidateLocal("447700900123", "44"));
            // After 07 only eight digits follow, where the check requires nine.
            Assert.False(Msisdn.ValidateLocal("0770090012", "44"));
            // The USA local check excludes a leading 0.
            Assert.False(Msisdn.ValidateLocal("0123456789", "1"));
            // Code 33 has no row in the table, and the expected result is false rather than an
            // exception.
            Assert.False(Msisdn.ValidateLocal("0612345678", "33"));
        }

        [Fact]
        public void AMobileNumberIsOneToSixteenDigitsWithAnOptionalPlus()
        {
            // The empty string fails on length, not on format.
            Assert.Throws<MsisdnLengthException>(() => new Msisdn(""));
            // Sixteen digits behind a plus (17 characters) is refused for length.
            Assert.Throws<MsisdnLengthException>(() => new Msisdn("+4477009001234567"));
            Assert.Throws<MsisdnFormatException>(() => new Msisdn("4477abc"));
            // At 16 characters this passes the length check, so the letters fail on format.
            Assert.Throws<MsisdnFormatException>(() => new Msisdn("447700900111Alic"));
            // Text keeps the leading plus as given.
            Assert.Equal("+447700900123", new Msisdn("+447700900123").Text);
        }

        [Fact]
        public void ALongMessageCountsEveryPartItsTextNeeds()
        {
            TestDatabase.Open();
            MergeFieldManager.Instance.Initialize();
            // The call gets 152 as the part size and 160 as the single-message size. A
            // 160-character text fits in one message, 304 = 2 × 152 fills exactly two parts, and
            // 310 spills into a third.
            Assert.Equal(1, App.Instance.CalcNumSegments(new string('a', 160), 152, 160));
            Assert.Equal(2, App.Instance.CalcNumSegments(new string('a', 304), 152, 160));
            Assert.Equal(3, App.Instance.CalcNumSegments(new string('a', 310), 152, 160));
        }

        [Fact]
        public void CreditsProductPricesThePackWithVat()
        {
            // The unit price is 0.09 per credit, so 1000 credits come to 90.
            SmsMTCreditsProduct product = new SmsMTCreditsProduct("1000 credits", 1000, "C1000", 0.09m);
            // With a rate of 1.175, the VAT is 90 × 0.175 = 15.75 and the total including VAT is
            // 105.75.
            product.VATRate = 1.175m;
            Assert.Equal("1000 credits", product.ToString());
            // TotalAmountText is formatted text, so it is parsed back with the same current
            // culture.
            Assert.Equal(90m, decimal.Parse(product.TotalAmountText, CultureInfo.CurrentCulture));
            Assert.Equal(15.75m, product.VATAmount);
            Assert.Equal(105.75m, product.AmountInclVat);
        }

        [Fact]
        public void ToLineEntriesAreSplitIntoNameAndNumberForTheCountry()
        {
            UseInstalledCountries();
            string name, number;
            int validNumber, isGroup;

            // A name with the number in brackets splits into its two parts. The plus is stripped,
            // the trailing "?" is ignored, and the number passes the UK international check.
            ToContacts.ParseContactString("Ann Smith (+447700900123)?", "44", out name, out number, out validNumber, out isGroup);
            Assert.Equal(new object[] { "Ann Smith", "447700900123", 1, 0 }, new object[] { name, number, validNumber, isGroup });

            // The surrounding spaces are trimmed, and a bare local number is valid for country 44.
            ToContacts.ParseContactString(" 07700900123 ", "44", out name, out number, out validNumber, out isGroup);
            Assert.Equal(new object[] { "", "07700900123", 1, 0 }, new object[] { name, number, validNumber, isGroup });

            // This is a US number given under country 44. It loses its plus but fails the UK check
            // ^447, so it is marked invalid.
            ToContacts.ParseContactString("+12025550123", "44", out name, out number, out validNumber, out isGroup);
            Assert.Equal(new object[] { "", "12025550123", 0, 0 }, new object[] { name, number, validNumber, isGroup });

            // A "(group)" suffix sets isGroup and leaves the number empty.
            ToContacts.ParseContactString("Friends (group)", "44", out name, out number, out validNumber, out isGroup);
            Assert.Equal(new object[] { "Friends", "", 0, 1 }, new object[] { name, number, validNumber, isGroup });

            // The trailing "*" is dropped, and a name with no number is neither valid nor a group.
            ToContacts.ParseContactString("Bob*", "44", out name, out number, out validNumber, out isGroup);
            Assert.Equal(new object[] { "Bob", "", 0, 0 }, new object[] { name, number, validNumber, isGroup });
        }

        [Fact]
        public void ToLineMarksBadEntriesAndAPickKeepsTheTypedOnes()
        {
            ToContacts to = new ToContacts();
            to.AddContact(0, "", "07700900123", 0, 1, 0, 1, null, 0);
            to.AddContact(0, "Ann Smith", "447700900123", 1, 1, 0, 1, null, 0);
            to.AddContact(5, "Friends", "", 1, 1, 1, 0, null, 0);
            to.AddContact(0, "", "123", 0, 0, 0, 1, null, 0);
            // In the expected line, a bare number appears as typed and a named contact as "Name
            // (+number)". The group appears as "Name (group)", and the refused entry carries a
            // trailing "?".
            Assert.Equal("07700900123;Ann Smith (+447700900123);Friends (group);123?", to.GetContactString());

            // Picking recipients again replaces the picked entries; a typed number is not doubled.
            to.DeleteSeleted();
            to.AddContact(0, "Bob Jones", "447700900999", 1, 1, 0, 1, null, 0);
            to.AddContact(0, "", "07700900123", 1, 1, 0, 1, null, 0);
            to.RemoveMultipleContacts();
            to.PurgeRecords();
            // The two unnamed entries stay in place and the named contact and the group are gone.
            // The new named contact is appended, and the second 07700900123 is not listed twice.
            Assert.Equal("07700900123;123?;Bob Jones (+447700900999)", to.GetContactString());
        }
    }
}
