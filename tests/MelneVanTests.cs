/*
 * Tests the MelneVan updater against an HttpListener that serves a version XML and a package zip
 * on port 18602. ServeUpdate writes a local version XML one version behind the served one. It also
 * builds a zip whose two executables are copies of Marker.exe, so running either leaves a ".ran"
 * file a test can wait for. Dispose restores the shipped local XML, removes the printer registry
 * key and deletes the unpacked package folder, so each test starts from the same files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using MelneVan;
using Microsoft.Win32;
using Xunit;

namespace Program.Tests
{
    /// <summary>An update server on 127.0.0.1:18602 with its BRAVETIXVersion.xml and the package zip.</summary>
    sealed class UpdateServer : IDisposable
    {
        public const string Url = "http://127.0.0.1:18602/";
        private readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Filled by the test before any request is sent, and read by the listener thread.
        /// </summary>
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

        public UpdateServer()
        {
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        byte[] data;
                        // The key is the request path without its leading slash, so "/update.zip"
                        // looks up "update.zip". Anything not in Files gets 404.
                        if (Files.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out data))
                        {
                            context.Response.OutputStream.Write(data, 0, data.Length);
                        }
                        else
                        {
                            context.Response.StatusCode = 404;
                        }
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            // Closing the listener makes the blocked GetContext throw, which ends the thread
            // through the catches.
            listener.Close();
        }
    }

    public class MelneVanTests : IDisposable
    {
        private const string PdfKey = @"SYSTEM\CurrentControlSet\Control\Print\Printers\PDFCreator";
        /// <summary>
        /// The local version XML and the package folder both lie next to the updater's assembly.
        /// </summary>
        private static readonly string Dir = Path.GetDirectoryName(typeof(AppUpdater).Assembly.Location);
        private static readonly string LocalXml = Path.Combine(Dir, "BRAVETIXVersion.xml");
        private static readonly string Package = Path.Combine(Dir, "package");
        /// <summary>
        /// Read once per test, since xUnit creates a new instance for each, and written back by
        /// Dispose.
        /// </summary>
        private readonly string shipped = File.ReadAllText(LocalXml);

        public void Dispose()
        {
            File.WriteAllText(LocalXml, shipped);
            Registry.LocalMachine.DeleteSubKeyTree(PdfKey, false);
            if (Directory.Exists(Package)) Directory.Delete(Package, true);
        }

        private static string VersionXml(string url, string version, string showVersion, params string[] files)
        {
            string list = "";
            // Files come in name and version pairs: ("a.zip","1","b.zip","2") gives two File
            // elements.
            for (int i = 0; i < files.Length; i += 2) list += "<File Name=\"" + files[i] + "\" Ver=\"" + files[i + 1] + "\" />";
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><VersionConfig><Url>" + url + "</Url><Version>" + version + "</Version><ShowVersion>" + showVersion
                + "</ShowVersion><RunFile></RunFile><ThirdSidePlatform></ThirdSidePlatform><Files>" + list + "</Files></VersionConfig>";
        }

        /// <summary>A server with version 1.0.1.0 and a zip holding setup.exe, PDFCreator.exe, sub/readme.txt and the given number of many/N%100/N.txt, without folder entries.</summary>
        private static UpdateServer ServeUpdate(string localShowVersion, string serverShowVersion, int many = 0)
        {
            UpdateServer server = new UpdateServer();
            server.Files["BRAVETIXVersion.xml"] = System.Text.Encoding.UTF8.GetBytes(VersionXml(UpdateServer.Url, "1.0.1.0", serverShowVersion, "update.zip", "1.0.1.0"));
            MemoryStream zip = new MemoryStream();
            using (ZipOutputStream output = new ZipOutputStream(zip))
            {
                byte[] marker = File.ReadAllBytes(Path.Combine(Dir, "Marker.exe"));
                // readme.txt holds the bytes of "hi", which the first test checks after unpacking.
                foreach (KeyValuePair<string, byte[]> entry in new Dictionary<string, byte[]> { { "setup.exe", marker }, { "PDFCreator.exe", marker }, { "sub/readme.txt", new byte[] { 104, 105 } } })
                {
                    output.PutNextEntry(new ZipEntry(entry.Key));
                    output.Write(entry.Value, 0, entry.Value.Length);
                }
                // These entries are empty and spread over 100 folders by i % 100, so entry 9999
                // lands in many/99/9999.txt. No folder entries are written, so the unpack has to
                // create every folder from the entry paths.
                for (int i = 0; i < many; i++) output.PutNextEntry(new ZipEntry("many/" + i % 100 + "/" + i + ".txt"));
            }
            server.Files["update.zip"] = zip.ToArray();
            File.WriteAllText(LocalXml, VersionXml(UpdateServer.Url, "1.0.0.0", localShowVersion, "update.zip", "1.0.0.0"));
            return server;
        }

        /// <summary>Registers the printer as its installer does, written through to the registry's files.</summary>
        private static void RegisterPrinter()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(PdfKey)) key.SetValue("Name", "PDFCreator");
        }

        private static bool Wait(Func<bool> condition)
        {
            // Polls up to 100 times at 100 ms, about ten seconds, then checks once more so a
            // condition that turns true at the last moment still counts.
            for (int i = 0; i < 100 && !condition(); i++) Thread.Sleep(100);
            return condition();
        }

        [Fact]
        public void Updater_shows_both_versions_downloads_and_unzips_then_continues_the_printer_install()
        {
            // a package whose unzip outlasts the progress bar's run: the install is offered only once it is unpacked
            using (ServeUpdate("", "", 10000))
            {
                AppUpdater updater = null;
                Ui.Run(() => (updater = new AppUpdater()).ShowDialog(),
                    () => updater.Visible,
                    () => { Assert.Equal("当前客户端版本：1.0.0，服务器版本：1.0.1", Ui.Get<Label>(updater, "label1").Text); return true; },
                    () => Ui.Get<Button>(updater, "btnNext").Visible,
                    () =>
                    {
                        // By the time btnNext appears, the progress bar is hidden, the downloaded
                        // zip is gone and even the last entry, 9999.txt, is unpacked.
                        Assert.False(Ui.Get<ProgressBar>(updater, "progressBar1").Visible);
                        Assert.False(File.Exists(Path.Combine(Dir, "update.zip")));
                        Assert.True(File.Exists(Path.Combine(Package, "many", "99", "9999.txt")));
                        Assert.True(File.Exists(Path.Combine(Package, "setup.exe")));
                        Assert.Equal("hi", File.ReadAllText(Path.Combine(Package, "sub", "readme.txt")));
                        // The first Next starts the package's printer installer, which leaves its
                        // .ran marker.
                        return Ui.Click(updater, "btnNext");
                    },
                    () => File.Exists(Path.Combine(Package, "PDFCreator.exe.ran")),
                    () =>
                    {
                        // Without the printer key, Next stays on offer. Once the key is
                        // registered, the next click moves on.
                        Assert.True(Ui.Get<Button>(updater, "btnNext").Visible);
                        RegisterPrinter();
                        return Ui.Click(updater, "btnNext");
                    },
                    () => Ui.Get<Button>(updater, "button1").Visible,
                    () =>
                    {
                        // The last page hides Next, shows button1 and asks the user to quit CAD
                        // before installing. Closing here means setup.exe never runs.
                        Assert.False(Ui.Get<Button>(updater, "btnNext").Visible);
                        Assert.Equal("升级安装包下载完成，开始安装前请退出正在运行的CAD程序...", Ui.Get<Label>(updater, "label1").Text);
                        updater.Close();
                        return true;
                    });
                Assert.False(File.Exists(Path.Combine(Package, "setup.exe.ran")));
            }
        }

        [Fact]
        public void Updater_shows_the_show_versions_where_they_are_set()
        {
            // Non-empty show versions appear as given, in place of the numeric versions.
            using (ServeUpdate("V1", "V2"))
            {
                AppUpdater updater = null;
                Ui.Run(() => (updater = new AppUpdater()).ShowDialog(),
                    () => updater.Visible,
                    () => { Assert.Equal("当前客户端版本：V1，服务器版本：V2", Ui.Get<Label>(updater, "label1").Text); return true; },
                    () => Ui.Get<Button>(updater, "btnNext").Visible,
                    () => { updater.Close(); return true; });
            }
        }

        [Fact]
        public void Updater_with_the_printer_registered_starts_setup_on_OK_and_ends()
        {
            RegisterPrinter();
            using (ServeUpdate("", ""))
            {
                // Runs as its own process under mono, so the test can see the updater end by
                // itself.
                Process updater = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "MelneVan.exe") + "\"") { UseShellExecute = false });
                try
                {
                    // 确定 sits at (236,71)+(75,21) in the designer's 6x12 font units; the window scales them to its font
                    for (int i = 0; i < 40 && !updater.HasExited; i++)
                    {
                        Thread.Sleep(1000);
                        // Once a second, xdotool clicks at (319,95) in a window whose name matches
                        // PYC, until the process exits or 40 tries have passed.
                        Process.Start(new ProcessStartInfo("xdotool", "search --name PYC mousemove --window %1 319 95 click 1") { UseShellExecute = false }).WaitForExit();
                    }
                    Assert.True(updater.HasExited);
                    // With the printer already registered, OK goes straight to running setup.exe,
                    // seen through its marker within about ten seconds.
                    Assert.True(Wait(() => File.Exists(Path.Combine(Package, "setup.exe.ran"))));
                }
                finally
                {
                    // Kills an updater that is still running, so it cannot outlive the test.
                    if (!updater.HasExited) updater.Kill();
                }
            }
        }

        [Fact]
        public void Updater_without_the_server_shows_the_failure_and_exits()
        {
            // Nothing listens on port 18603, so the download fails.
            File.WriteAllText(LocalXml, VersionXml("http://127.0.0.1:18603/", "1.0.0.0", "", "update.zip", "1.0.0.0"));
            AppUpdater updater = null;
            Ui.Run(() => (updater = new AppUpdater()).ShowDialog(),
                () => updater.Visible,
                () =>
                {
                    Assert.Equal("客户端更新失败.此原因可能与本机网络连接或路径有关..", Ui.Get<Label>(updater, "label1").Text);
                    Assert.Equal("退出", Ui.Get<Button>(updater, "button1").Text);
                    return Ui.Click(updater, "button1");
                });
            Assert.False(updater.Visible);
        }

        [Fact]
        public void AppCheck_counts_missing_and_other_version_files_and_fails_without_local_file_or_server()
        {
            string folder = Path.Combine(Path.GetTempPath(), "MelneVanTests.check");
            Directory.CreateDirectory(folder);
            try
            {
                using (AppCheck check = new AppCheck())
                {
                    // -1 when the local file is missing.
                    Assert.Equal(-1, check.CheckVersionForAppRole(folder, "BRAVETIXVersion.xml"));
                    File.WriteAllText(Path.Combine(folder, "BRAVETIXVersion.xml"), VersionXml(UpdateServer.Url, "1.0.0.0", "", "a.zip", "1", "b.zip", "1", "old.zip", "1"));
                    // -99 when the local file exists but no server answers.
                    Assert.Equal(-99, check.CheckVersionForAppRole(folder, "BRAVETIXVersion.xml"));
                    using (UpdateServer server = new UpdateServer())
                    {
                        server.Files["BRAVETIXVersion.xml"] = System.Text.Encoding.UTF8.GetBytes(VersionXml(UpdateServer.Url, "1.0.1.0", "", "a.zip", "1", "b.zip", "2", "c.zip", "1"));
                        // 2, because b.zip differs in version (1 against 2) and c.zip is missing
                        // locally. a.zip matches, and old.zip, present only locally, is not
                        // counted.
                        Assert.Equal(2, check.CheckVersionForAppRole(folder, "BRAVETIXVersion.xml"));
                    }
                }
                // An AppCheck left undisposed is collected, and its finalizer runs while the test
                // is still going.
                new AppCheck();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CheckPDF_finds_the_printer_only_while_it_is_registered()
        {
            RegisterPrinter();
            Assert.True(new CheckPDF().ExistsRegedit());
            // Without the false argument this throws if the key is missing, so it also confirms
            // the key was there.
            Registry.LocalMachine.DeleteSubKeyTree(PdfKey);
            Assert.False(new CheckPDF().ExistsRegedit());
        }
    }
}
