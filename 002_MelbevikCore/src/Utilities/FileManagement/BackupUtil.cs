using System.IO;

namespace Melbevik.Core.Utilities.FileManagement
{
    public class BackupUtil
    {
        private System.IO.FileInfo origFile;
        private System.IO.FileAttributes origAttribs;

        protected System.IO.FileInfo OriginalFile
        {
            get { return origFile; }
        }

        protected string OriginalFilename
        {
            get { return origFile.FullName; }
        }

        protected System.IO.FileInfo BackupFile
        {
            get
            {
                if (File.Exists(BackupFilename))
                    return new System.IO.FileInfo(BackupFilename);
                else
                    return null;
            }
        }

        protected string BackupFilename
        {
            get
            {
                if (origFile == null)
                    return null;
                return origFile.FullName + ".bak";
            }
        }

        // ctors
        public BackupUtil(string fullname)         {
            InitFilename(fullname);
        }

        public BackupUtil()
        {
        }

        /// <summary>
        /// Backup the file, clearing the read-only flag from the original file
        /// </summary>
        public void Backup()
        {
            DeleteBackup();

            System.IO.File.Copy(OriginalFilename, BackupFilename, true);
            OriginalFile.Attributes = origAttribs & ~System.IO.FileAttributes.ReadOnly;
        }

        /// <summary>
        /// Backup the file to a backup file
        /// </summary>
        /// <param name="fullname"></param>
        public void Backup(string fullname)
        {
            InitFilename(fullname);
            Backup();
        }

        /// <summary>
        /// Restore the file from the backup, deletes the backup file.
        /// </summary>
        public void Restore()
        {
            if (BackupFilename != null)
            {
                System.IO.File.Copy(BackupFilename, OriginalFilename, true);
                DeleteBackup();
            }
        }

        /// <summary>
        /// Delete the backup file, reset readonly flag
        /// </summary>
        protected void DeleteBackup()
        {
            if (BackupFile != null)
            {
                BackupFile.Attributes = origAttribs & ~System.IO.FileAttributes.ReadOnly;
                BackupFile.Delete();
            }
        }

        /// <summary>
        /// Initial filename 
        /// </summary>
        /// <param name="fullname"></param>
        protected void InitFilename(string fullname)
        {
            origFile = new System.IO.FileInfo(fullname);
            origAttribs = origFile.Attributes;
        }
    }
}
