/*
 * Checks four library behaviours. StringEncryption turns a string into different text, and
 * DecryptString gives the original back. BackupUtil's Restore puts back the content that Backup
 * saved and removes the .bak copy. Originator.Validate accepts some originator texts and throws a
 * distinct exception for each kind it refuses.
 */
using System;
using System.IO;
using Melbevik.Core.Encryption;
using Melbevik.Core.Model;
using Melbevik.Core.Utilities.FileManagement;
using Xunit;

namespace Tests.Libraries
{
    public class CoreTests
    {
        [Fact]
        public void StringEncryptionRoundTrips()
        {
            string secret = StringEncryption.EncryptString("proxy password");
            Assert.NotEqual("proxy password", secret);
            Assert.Equal("proxy password", StringEncryption.DecryptString(secret));
        }

        [Fact]
        public void BackupThenRestoreGivesTheOriginalContent()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
            File.WriteAllText(file, "original");
            BackupUtil backup = new BackupUtil(file);
            backup.Backup();
            File.WriteAllText(file, "changed");
            backup.Restore();
            Assert.Equal("original", File.ReadAllText(file));
            // After Restore, no file is left under the original's name plus .bak.
            Assert.False(File.Exists(file + ".bak"));
            File.Delete(file);
        }

        [Theory]
        [InlineData("+447700900123")]
        [InlineData("123456789012345")]
        [InlineData("Shop 42.Ltd")]
        public void OriginatorAcceptsNumericUpTo15AndAlphanumericUpTo11(string text)
        {
            // Validate returns nothing, so a case passes when it throws nothing. The cases sit at
            // the limits in the test's name: 15 digits, and the 11 characters of Shop 42.Ltd.
            Originator.Validate(text);
        }

        [Fact]
        public void OriginatorRefusesEmptyTooLongAndDisallowedText()
        {
            // Text made only of spaces counts as zero length.
            Assert.Throws<OriginatorZeroLengthException>(() => Originator.Validate("  "));
            Assert.Throws<OriginatorMaxLengthNumericException>(() => Originator.Validate("1234567890123456"));
            // Shop 42 Ltd. is 12 characters, one over the limit of 11, and 1234567890123456 is 16
            // digits. a_b is short enough, so its refusal comes from the underscore.
            Assert.Throws<OriginatorMaxLengthAlphanumericException>(() => Originator.Validate("Shop 42 Ltd."));
            Assert.Throws<InvalidOriginatorException>(() => Originator.Validate("a_b"));
        }
    }
}
