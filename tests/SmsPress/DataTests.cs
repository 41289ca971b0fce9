/*
 * Checks data kept by the program's managers on the standalone database. It covers preferences
 * saved and then read by a fresh Preferences, folder creation, renaming and deletion with their
 * return codes, and abbreviations replacing words. Each test puts back or removes what it changes.
 */
using System;
using Melbevik.SmsPress;
using Xunit;

namespace Tests.SmsPress
{
    // These run on the standalone database through DatabaseManager.
    public class DataTests
    {
        readonly DatabaseManager db = TestDatabase.Open();

        [Fact]
        public void SavedPreferencesAreReadBackAtTheNextStart()
        {
            // Original values come from a fresh instance so that finally can write them back.
            Preferences saved = new Preferences();
            int minutes = saved.Check_After_Minute;
            bool folderBar = saved.Show_Folder_Bar;
            string signature = saved.SignatureText;
            try
            {
                saved.Check_After_Minute = minutes + 7;
                saved.Show_Folder_Bar = !folderBar;
                saved.SignatureText = "Regards, Ann";
                saved.SavePreferences(null);

                // A new Preferences reads the stored values, so a match here proves
                // SavePreferences wrote them.
                Preferences loaded = new Preferences();
                Assert.Equal(minutes + 7, loaded.Check_After_Minute);
                Assert.Equal(!folderBar, loaded.Show_Folder_Bar);
                Assert.Equal("Regards, Ann", loaded.SignatureText);
            }
            finally
            {
                saved.Check_After_Minute = minutes;
                saved.Show_Folder_Bar = folderBar;
                saved.SignatureText = signature;
                saved.SavePreferences(null);
            }
        }

        [Fact]
        public void CustomFolderNamesAreUniqueUnderTheirParent()
        {
            const int drafts = 3;
            // CreateNewFolder returns 1 on success and -1 when the parent already holds that name.
            // RenameFolder follows the same rule, refusing to give B the name of A.
            Assert.Equal(1, FolderManager.Instance.CreateNewFolder("Test A", drafts));
            Assert.Equal(-1, FolderManager.Instance.CreateNewFolder("Test A", drafts));
            Assert.Equal(1, FolderManager.Instance.CreateNewFolder("Test B", drafts));
            int a = Convert.ToInt32(db.ExecuteScalar("select id from t_folder where name='Test A'"));
            int b = Convert.ToInt32(db.ExecuteScalar("select id from t_folder where name='Test B'"));

            Assert.Equal(-1, FolderManager.Instance.RenameFolder(b, "Test A", drafts));
            Assert.Equal(1, FolderManager.Instance.RenameFolder(b, "Test C", drafts));

            // DeleteFolder returns the id of the parent, here drafts, for both folders.
            Assert.Equal(drafts, FolderManager.Instance.DeleteFolder(a));
            Assert.Equal(drafts, FolderManager.Instance.DeleteFolder(b));
            Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("select count(*) from t_folder where name like 'Test %'")));
        }

        [Fact]
        public void AnAbbreviationIsUsedAsSoonAsItIsAdded()
        {
            Abbreviation abbreviations = new Abbreviation();
            abbreviations.AddAbbreviation("gr8", "great");
            try
            {
                // The replacement applies right after AddAbbreviation on the same instance: "gr8"
                // becomes "great".
                Assert.Equal("a great day", abbreviations.DoAbbreviation("a gr8 day"));
            }
            finally
            {
                abbreviations.DeleteAbbreviation("gr8");
            }
        }
    }
}
