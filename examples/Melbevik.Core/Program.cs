// Example for 002_MelbevikCore: encrypts the text given as first argument and decrypts it back with
// StringEncryption, then backs up the file given as second argument with BackupUtil, changes it and
// restores it from the backup.
using System;
using System.IO;
using Melbevik.Core.Encryption;
using Melbevik.Core.Utilities.FileManagement;

class Program
{
    static void Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.WriteLine("Usage: Melbevik.Core.Example.exe <text> <file>");
            return;
        }
        string encrypted = StringEncryption.EncryptString(args[0]);
        Console.WriteLine("Encrypted: " + encrypted);
        Console.WriteLine("Decrypted: " + StringEncryption.DecryptString(encrypted));

        BackupUtil backup = new BackupUtil(args[1]);
        backup.Backup();
        Console.WriteLine("Backed up " + args[1] + " to " + args[1] + ".bak");
        File.AppendAllText(args[1], "changed after the backup" + Environment.NewLine);
        backup.Restore();
        Console.WriteLine("Restored " + args[1] + ":");
        Console.Write(File.ReadAllText(args[1]));
    }
}
