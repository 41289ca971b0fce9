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
    public class UpgradeTests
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

        [Theory]
        [InlineData("5.0.1.0", true)]
        [InlineData("5.0.0.0", false)]
        public void UpgradeIsAvailableOnlyForANewerExe(string version, bool available)
        {
            Assert.Equal(available, Manifest(version).IsUpgradeAvailable(false));
        }

        [Fact]
        public void UpgradePutsTheNewerExeInPlaceAndStartsIt()
        {
            AutoUpgrade upgrade = Manifest("5.0.1.0");
            Assert.True(upgrade.IsUpgradeAvailable(true));
            Assert.Equal("5.0.1.0", FileVersionInfo.GetVersionInfo(Path.Combine(app, "e-txt.exe")).FileVersion);
            string started = Path.Combine(app, "started.txt");
            for (int i = 0; i < 100 && !File.Exists(started); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal("5.0.1.0", File.ReadAllText(started));
        }

        AutoUpgrade Manifest(string version)
        {
            string manifest = Path.Combine(server, "etxtmanifest.xml");
            File.WriteAllText(manifest, "<?xml version=\"1.0\"?><manifest><file name=\"e-txt.exe\" version=\"" + version + "\" url=\"e-txt-new.exe\" /></manifest>");
            return AutoUpgrade.Create(new Uri(manifest).AbsoluteUri + "?");
        }

        // a program that writes its file version to started.txt in its working folder
        static void MakeExe(string path, string version)
        {
            CompilerParameters options = new CompilerParameters();
            options.GenerateExecutable = true;
            options.OutputAssembly = path;
            CompilerResults result = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "[assembly: System.Reflection.AssemblyFileVersion(\"" + version + "\")]\n" +
                "class P { static void Main() { System.IO.File.WriteAllText(\"started.txt\", \"" + version + "\"); } }");
            Assert.Empty(result.Errors);
        }

        static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }
    }
}
