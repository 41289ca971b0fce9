using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Xml;

namespace ixmeVan
{
	// Upgrades e-txt from the manifest at UpgradePath:
	//   <manifest><file name="e-txt.exe" version="5.0.1.0" url="e-txt.exe" /></manifest>
	// one <file> per file, version a dotted file version, url relative to the manifest's URL.
	public class AutoUpgrade
	{
		public class File
		{
			public string Name;
			public string Version;
			public string Url;
		}

		// the folder of the running e-txt, with its trailing separator
		public static string etxtAppPath = AppDomain.CurrentDomain.BaseDirectory;

		private List<File> manifestFiles = new List<File>();

		public List<File> ManifestFiles
		{
			get { return manifestFiles; }
		}

		public static AutoUpgrade Create(string url)
		{
			AutoUpgrade upgrade = new AutoUpgrade();
			Uri manifestUri = new Uri(url.Split('?')[0]);
			XmlDocument doc = new XmlDocument();
			using (Stream stream = Download(url))
			{
				doc.Load(stream);
			}
			foreach (XmlElement node in doc.DocumentElement.SelectNodes("file"))
			{
				File file = new File();
				file.Name = node.GetAttribute("name");
				file.Version = node.GetAttribute("version");
				file.Url = new Uri(manifestUri, node.GetAttribute("url")).AbsoluteUri;
				upgrade.manifestFiles.Add(file);
			}
			return upgrade;
		}

		// Tells whether the manifest lists a file newer than the installed one; with upgrade true it also
		// downloads the newer files into the upgrade cache, puts them in place and starts e-txt again
		// when this one exits.
		public bool IsUpgradeAvailable(bool upgrade)
		{
			List<File> newer = manifestFiles.FindAll(IsNewer);
			if (upgrade && newer.Count > 0)
			{
				string cache = Path.Combine(etxtAppPath, "upgrade-cache");
				Directory.CreateDirectory(cache);
				foreach (File file in newer)
				{
					using (Stream from = Download(file.Url))
					using (FileStream to = System.IO.File.Create(Path.Combine(cache, file.Name)))
					{
						from.CopyTo(to);
					}
				}
				foreach (File file in newer)
				{
					// a running program's files cannot be overwritten on Windows, but they can be moved aside
					string old = Path.Combine(cache, file.Name + ".old");
					System.IO.File.Delete(old);
					if (System.IO.File.Exists(etxtAppPath + file.Name))
					{
						System.IO.File.Move(etxtAppPath + file.Name, old);
					}
					System.IO.File.Move(Path.Combine(cache, file.Name), etxtAppPath + file.Name);
				}
				// started once this process has ended, so that the new one does not find it still running
				AppDomain.CurrentDomain.ProcessExit += delegate
				{
					Process process = new Process();
					process.StartInfo.FileName = etxtAppPath + "e-txt.exe";
					process.StartInfo.WorkingDirectory = etxtAppPath;
					process.Start();
				};
			}
			return newer.Count > 0;
		}

		private static bool IsNewer(File file)
		{
			string installed = etxtAppPath + file.Name;
			if (!System.IO.File.Exists(installed))
			{
				return true;
			}
			FileVersionInfo info = FileVersionInfo.GetVersionInfo(installed);
			return new Version(file.Version) > new Version(info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart);
		}

		private static Stream Download(string url)
		{
			WebRequest request = WebRequest.Create(url);
			ReadDb.SetProxy(ref request);
			return request.GetResponse().GetResponseStream();
		}
	}
}
