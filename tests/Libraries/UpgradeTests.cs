using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ixmeVan;
using Microsoft.CSharp;
using Xunit;

namespace Tests.Libraries
{
    // An installed e-txt.exe (5.0.0.0) in a folder of its own; the manifest and the newer exe are served as files.
    public class UpgradeTests : IDisposable
    {
        readonly string app = NewFolder();
        readonly string server = NewFolder();

        public UpgradeTests()
        {
            MakeExe(Path.Combine(app, "e-txt.exe"), "5.0.0.0");
            File.WriteAllText(Path.Combine(app, "e-txt.exe.config"), "<configuration><appSettings /></configuration>");
            MakeExe(Path.Combine(server, "e-txt-new.exe"), "5.0.1.0");
            AutoUpgrade.etxtAppPath = app + Path.DirectorySeparatorChar;
        }

        public void Dispose()
        {
            Directory.Delete(app, true);
            Directory.Delete(server, true);
        }

        [Theory]
        [InlineData("5.0.1.0", true)]
        [InlineData("5.0.0.0", false)]
        public void UpgradeIsAvailableOnlyForANewerExe(string version, bool available)
        {
            // The false form only reports. A manifest naming the installed version does not count
            // as newer. The compiled programs pass true, which the second test shows replacing the
            // exe.
            Assert.Equal(available, AutoUpgrade.Create(ManifestUrl(version)).IsUpgradeAvailable(false));
        }

        [Fact]
        public void UpgradePutsTheNewerExeInPlaceAndStartsItWhenTheOldOneExits()
        {
            // The compiled exe references the AutoUpgrade assembly, so a copy is placed beside it
            // for the child process to load.
            File.Copy(typeof(AutoUpgrade).Assembly.Location, Path.Combine(app, "ixmeVan.dll"));
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(app, "e-txt.exe"), ManifestUrl("5.0.1.0"));
            start.WorkingDirectory = app;
            start.UseShellExecute = false;
            // The old exe upgrades from the manifest URL it is given and exits. By the time it has
            // exited, the file on disk already carries the new version.
            Process.Start(start).WaitForExit();
            Assert.Equal("5.0.1.0", FileVersionInfo.GetVersionInfo(Path.Combine(app, "e-txt.exe")).FileVersion);
            string started = Path.Combine(app, "started.txt"), text = null;
            // Polls up to 100 times, 100 ms apart, about ten seconds in all, for the new exe to
            // write its version to started.txt, since it starts only after the old one exits.
            for (int i = 0; i < 100 && text != "5.0.1.0"; i++)
            {
                Thread.Sleep(100);
                text = File.Exists(started) ? File.ReadAllText(started) : null;
            }
            // one copy started: a second would write its version again
            Thread.Sleep(1000);
            Assert.Equal("5.0.1.0", File.ReadAllText(started));
        }

        // the URL as Main passes it: UpgradePath + "?"
        string ManifestUrl(string version)
        {
            string manifest = Path.Combine(server, "etxtmanifest.xml");
            // The manifest's url attribute is a bare file name, relative to the manifest in the
            // server folder.
            File.WriteAllText(manifest, "<?xml version=\"1.0\"?><manifest><file name=\"e-txt.exe\" version=\"" + version + "\" url=\"e-txt-new.exe\" /></manifest>");
            return new Uri(manifest).AbsoluteUri + "?";
        }

        // a program that upgrades itself from the manifest URL it is given, as Main does,
        // or else adds its file version to started.txt in its working folder
        static void MakeExe(string path, string version)
        {
            CompilerParameters options = new CompilerParameters();
            options.GenerateExecutable = true;
            options.OutputAssembly = path;
            options.ReferencedAssemblies.Add(typeof(AutoUpgrade).Assembly.Location);
            // AssemblyFileVersion is what FileVersionInfo reads to tell the old and new exe apart.
            // The program runs in the folder given as its working directory, so started.txt is
            // written there.
            CompilerResults result = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "[assembly: System.Reflection.AssemblyFileVersion(\"" + version + "\")]\n" +
                "class P { static void Main(string[] args) { if (args.Length > 0) ixmeVan.AutoUpgrade.Create(args[0]).IsUpgradeAvailable(true);\n" +
                "else System.IO.File.AppendAllText(\"started.txt\", \"" + version + "\"); } }");
            // A compile error fails the constructor, and so fails every test in the class.
            Assert.Empty(result.Errors);
        }

        static string NewFolder()
        {
            // Returns the absolute path of a new, uniquely named folder under the temp folder.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }
    }
}
