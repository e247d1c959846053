/*
 * Exercises AppRole's RoleConfig, Login, Buy, Activate1 and Jiami against a local TCP listener
 * that answers like the licence server and refuses every login. The constructor resets the static
 * product settings before each test, and Dispose removes both product registry subtrees, so no
 * test sees another's stored state. Dialog tests pass Ui.Run an action followed by a chain of
 * steps. The message-box steps return false until a box is open. Every request that reaches the
 * listener is recorded, so a test can assert exactly which requests went out and which never did.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AppRole;
using Microsoft.Win32;
using Xunit;

namespace Program.Tests
{
    /// <summary>A licence server on 127.0.0.1:18601 (the tests' App.config) that refuses.</summary>
    sealed class LicenceListener : IDisposable
    {
        /// <summary>
        /// Port 18601 has to match the licence server address in the tests' App.config.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 18601);
        /// <summary>
        /// Filled by the accept thread under a lock on the list itself, and read by the test once
        /// its dialogs are done.
        /// </summary>
        public readonly List<string> Requests = new List<string>();
        /// <summary>
        /// Answer given to getlimit requests. The Buy test sets it to "15" through an object
        /// initializer and then expects lblNum to show 15.
        /// </summary>
        public string LimitAnswer = "0";

        public LicenceListener()
        {
            // Listening starts before the thread does, so a client can connect as soon as the
            // constructor returns.
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        // Handles one connection at a time. ReadToEnd returns only when the client
                        // ends its sending side, so each connection carries one request and gets
                        // one answer.
                        using (TcpClient client = listener.AcceptTcpClient())
                        {
                            NetworkStream stream = client.GetStream();
                            string request = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
                            lock (Requests) Requests.Add(request);
                            // Picks the answer by prefix: "checkuser,alice,secret," gets "false",
                            // "getlimit,7," gets LimitAnswer, and anything else gets "0".
                            string answer = request.StartsWith("checkuser,") ? "false" : request.StartsWith("getlimit,") ? LimitAnswer : "0";
                            byte[] data = Encoding.UTF8.GetBytes(answer);
                            stream.Write(data, 0, data.Length);
                        }
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Stopping the listener makes the blocked AcceptTcpClient throw, and the two catches end
        /// the background thread quietly.
        /// </summary>
        public void Dispose()
        {
            listener.Stop();
        }
    }

    public class AppRoleTests : IDisposable
    {
        /// <summary>
        /// Product name under which the tests' registry values are stored and which Dispose
        /// removes.
        /// </summary>
        private const string Pname = "AppRoleTests";

        /// <summary>
        /// xUnit builds a new instance for each test, so these statics are reset every time,
        /// including ImgPath, which the Buy test points at a temporary logo. Pid "7" is what shows
        /// up in "getlimit,7," and in the shop address's returnurl.
        /// </summary>
        public AppRoleTests()
        {
            RoleConfig.Pname = Pname;
            RoleConfig.Pid = "7";
            RoleConfig.Version = "2.1";
            RoleConfig.AppName = "测试程序";
            RoleConfig.ImgPath = "";
        }

        public void Dispose()
        {
            // The false argument lets a test that never wrote a key, or never used the Other
            // product, finish without an exception.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\bravetix\" + Pname, false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\bravetix\" + Pname + "Other", false);
        }

        /// <summary>
        /// Builds a step that returns false while no message box is open. Once one is open, it
        /// asserts the box's text and closes it.
        /// </summary>
        private static Func<bool> CloseMessage(string text)
        {
            return () =>
            {
                Form box = Ui.MessageBox();
                if (box == null) return false;
                Assert.Equal(text, Ui.MessageText(box));
                box.Close();
                return true;
            };
        }

        /// <summary>
        /// A blank password is refused locally with no request sent. The server's "false" then
        /// shows the wrong-credentials message and leaves the dialog open.
        /// </summary>
        [Fact]
        public void Start_shows_login_that_refuses_empty_fields_and_reports_the_servers_refusal()
        {
            string status = null;
            using (LicenceListener server = new LicenceListener())
            {
                Login login = null;
                // The first step keeps the single Login form in login for later steps. Only the
                // name is filled at first, to reach the empty-field check.
                Ui.Run(() => status = new RoleConfig().Start(),
                    () => (login = Ui.Forms<Login>().Count == 1 ? Ui.Forms<Login>()[0] : null) != null,
                    () => { Ui.Get<TextBox>(login, "txtName").Text = "alice"; Ui.Click(login, "btnLogin"); return true; },
                    CloseMessage("用户名和密码不能为空"),
                    () => { Assert.Empty(server.Requests); Ui.Get<TextBox>(login, "txtPwd").Text = "secret"; Ui.Click(login, "btnLogin"); return true; },
                    CloseMessage("用户名密码错误"),
                    () => { Assert.True(login.Visible); Assert.Equal(DialogResult.None, login.DialogResult); Ui.Click(login, "btnClose"); return true; });
                // Exactly one checkuser request arrived, with a trailing comma after the password,
                // so the click with the blank password never reached the server.
                Assert.Equal(new[] { "checkuser,alice,secret," }, server.Requests);
            }
            // After a refusal, closing the dialog makes Start return an empty string, and the
            // refused name is not stored.
            Assert.Equal("", status);
            Assert.Equal("", new RoleConfig().GetLogName());
        }

        /// <summary>
        /// With the remember flag stored, the dialog fills in the stored name and password. Ticking
        /// auto-login ticks remember again even after it was cleared.
        /// </summary>
        [Fact]
        public void Login_ticks_remember_with_auto_login_and_fills_the_stored_name_and_password()
        {
            RoleConfig config = new RoleConfig();
            config.SetLogName("bob");
            config.SetPassWord("pw");
            config.SetRePwdStatus();
            Ui.Run(() => new Login().ShowDialog(),
                () => Ui.Forms<Login>().Count == 1,
                () =>
                {
                    Login login = Ui.Forms<Login>()[0];
                    Assert.Equal("bob", Ui.Get<TextBox>(login, "txtName").Text);
                    Assert.Equal("pw", Ui.Get<TextBox>(login, "txtPwd").Text);
                    CheckBox remember = Ui.Get<CheckBox>(login, "chkRePwd");
                    remember.Checked = false;
                    Ui.Get<CheckBox>(login, "chkAuto").Checked = true;
                    Assert.True(remember.Checked);
                    login.Close();
                    return true;
                });
        }

        /// <summary>
        /// An auto-login equal to the stored name makes Start send checkuser at once, with no Login
        /// form. The refusal then clears the stored auto-login.
        /// </summary>
        [Fact]
        public void Start_with_a_stored_auto_login_skips_the_dialog_and_deletes_it_when_refused()
        {
            RoleConfig config = new RoleConfig();
            config.SetLogName("carol");
            config.SetPassWord("pw2");
            config.SetAutoLogin("carol");
            Assert.True(config.IsAutoLogin());
            string status = null;
            using (LicenceListener server = new LicenceListener())
            {
                // Fails the test if a Login form appears.
                Ui.Run(() => status = config.Start(),
                    () => { Assert.Empty(Ui.Forms<Login>()); return true; },
                    CloseMessage("用户名密码错误"));
                Assert.Equal(new[] { "checkuser,carol,pw2," }, server.Requests);
            }
            Assert.Equal("", status);
            Assert.Equal("", config.GetAutoLogin());
            Assert.False(config.IsAutoLogin());
        }

        [Fact]
        public void Buy_shows_the_app_and_the_limit_opens_the_shop_and_activation_refuses_a_false_serial()
        {
            string dir = Path.Combine(Path.GetTempPath(), "AppRoleTests.buy");
            Directory.CreateDirectory(dir);
            string logo = Path.Combine(dir, "logo.png");
            // A 58 by 58 bitmap saved to disk gives the PictureBox an image to load.
            using (Bitmap bitmap = new Bitmap(58, 58)) bitmap.Save(logo);
            RoleConfig.ImgPath = logo;
            // a browser that writes down the address it is asked to open
            string browser = Path.Combine(dir, "xdg-open");
            // The script writes its first argument to a file named after itself with ".url" added.
            // chmod makes it runnable, and putting its folder first on the colon-separated PATH
            // means a lookup of xdg-open finds it.
            File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" > \"$0.url\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + browser).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            new RoleConfig().SetLogName("dave");
            // The name also lives in the registry, but the expected address below uses pw3, which
            // only lpwd holds.
            Login.lname = "dave";
            Login.lpwd = "pw3";
            Buy buy = null;
            try
            {
                using (LicenceListener server = new LicenceListener { LimitAnswer = "15" })
                {
                    Ui.Run(() => new Buy().ShowDialog(),
                        () => (buy = Ui.Forms<Buy>().Count == 1 ? Ui.Forms<Buy>()[0] : null) != null,
                        () =>
                        {
                            Assert.Equal("测试程序", Ui.Get<Label>(buy, "label1").Text);
                            Assert.Equal("2.1", Ui.Get<Label>(buy, "label6").Text);
                            Assert.NotNull(Ui.Get<PictureBox>(buy, "pictureBox1").Image);
                            // lblMsg shows the stored user name followed by a colon.
                            Assert.Equal("dave:", Ui.Get<Label>(buy, "lblMsg").Text);
                            Assert.Equal("15", Ui.Get<Label>(buy, "lblNum").Text);
                            Assert.NotNull(buy.Region);
                            // Neither Buy nor Activate contacts the server, as the single getlimit
                            // entry afterwards shows.
                            Ui.Click(buy, "btnBuy");
                            Ui.Click(buy, "btnActivate");
                            return true;
                        },
                        () => Ui.Forms<Activate1>().Count == 1,
                        () => { Ui.Click(Ui.Forms<Activate1>()[0], "btnActivate"); return true; },
                        CloseMessage("请输入序列号"),
                        () => { Activate1 act = Ui.Forms<Activate1>()[0]; Ui.Get<TextBox>(act, "txtSn").Text = "not-a-serial"; Ui.Click(act, "btnActivate"); return true; },
                        CloseMessage("激活失败"),
                        () => { Ui.Click(Ui.Forms<Activate1>()[0], "btnClose"); return true; },
                        () => { Assert.True(buy.Visible); Ui.Click(buy, "btnClose"); return true; });
                    Assert.Equal(new[] { "getlimit,7," }, server.Requests);
                }
                // The name, the password and "pay/pay.aspx?pid=7" are each encrypted with LINKKEY0
                // and placed in the query unescaped. The Jiami test shows that Encrypt's output
                // needs no URL escaping.
                Jiami j = new Jiami();
                string expected = "http://www.shop.example/does.aspx?mode=" + j.Encrypt("dave", "LINKKEY0") + "&key=" + j.Encrypt("pw3", "LINKKEY0") + "&returnurl=" + j.Encrypt("pay/pay.aspx?pid=7", "LINKKEY0");
                // The script runs in its own process, so this polls up to 50 times at 100 ms, five
                // seconds in all, for its file.
                for (int i = 0; i < 50 && !File.Exists(browser + ".url"); i++) Thread.Sleep(100);
                Assert.Equal(expected, File.ReadAllText(browser + ".url").Trim());
                // The refused serial left no serial stored and no role set.
                Assert.Equal("", new RoleConfig().GetSn());
                Assert.False(new RoleConfig().CheckRole());
            }
            finally
            {
                // Runs even when an assertion fails, so later tests do not pick up the script, and
                // the folder holding the logo and the script is removed.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(dir, true);
            }
        }
        [Fact]
        public void Stored_state_round_trips_through_the_registry_encrypted_and_the_role_is_per_product()
        {
            RoleConfig config = new RoleConfig();
            config.SetLogName("erin");
            config.SetPassWord("pw4");
            config.SetRePwdStatus();
            config.SetAutoLogin("erin");
            config.SetSn("SN-1");
            config.SetFirstLogin();
            // The name is stored under value name Pname+"1" as its LOCALKEY encryption.
            Assert.Equal(new Jiami().Encrypt("erin", "LOCALKEY"), Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\bravetix\" + Pname, Pname + "1", ""));
            Assert.Equal("erin", config.GetLogName());
            Assert.Equal("pw4", config.GetPassWord());
            // the password is not kept under the key in the source; one stored that way before still reads
            string stored = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\bravetix\" + Pname, Pname + "2", "");
            // The password stored under Pname+"2" cannot be decrypted with LOCALKEY.
            Assert.ThrowsAny<Exception>(() => new Jiami().Decrypt(stored, "LOCALKEY"));
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\bravetix\" + Pname, Pname + "2", new Jiami().Encrypt("old", "LOCALKEY"));
            // A value written the LOCALKEY way still reads back, so GetPassWord accepts both
            // forms.
            Assert.Equal("old", config.GetPassWord());
            Assert.Equal("1", config.GetRePwdStatus());
            Assert.Equal("erin", config.GetAutoLogin());
            Assert.Equal("SN-1", config.GetSn());
            Assert.Equal("1", config.GetFirstLogin());
            config.DeleteLogName();
            config.DeletePsd();
            config.DeleteRePwdStatus();
            config.DeleteAutoLogin();
            // The concatenation is empty only if each of the four getters returns "".
            Assert.Equal("", config.GetLogName() + config.GetPassWord() + config.GetRePwdStatus() + config.GetAutoLogin());
            Assert.False(config.CheckRole());
            config.SetRole();
            Assert.True(config.CheckRole());
            // The role flag belongs to whatever the static Pname currently is. Switching to
            // Pname+"Other" reads another key, which is why Dispose deletes that subtree as well.
            RoleConfig.Pname = Pname + "Other";
            Assert.False(config.CheckRole());
        }

        [Fact]
        public void Auto_login_needs_a_stored_auto_login_equal_to_the_stored_name()
        {
            RoleConfig config = new RoleConfig();
            Assert.False(config.IsAutoLogin());
            config.SetLogName("frank");
            config.SetAutoLogin("grace");
            Assert.False(config.IsAutoLogin());
            config.SetAutoLogin("frank");
            Assert.True(config.IsAutoLogin());
        }

        [Fact]
        public void Jiami_round_trips_with_each_key_and_refuses_text_it_did_not_make()
        {
            Jiami j = new Jiami();
            foreach (string key in new[] { "LOCALKEY", "LINKKEY0", "SNKEY000" })
            {
                // The text contains CJK characters, a space, & and =, all of which need escaping
                // in a URL.
                string secret = j.Encrypt("用户 a&b=c", key);
                // Equality with EscapeDataString shows the encrypted output is already URL-safe.
                Assert.Equal(Uri.EscapeDataString(secret), secret);
                Assert.Equal("用户 a&b=c", j.Decrypt(secret, key));
            }
            // Decrypt throws on text that Encrypt did not produce, and on a wrong key.
            Assert.ThrowsAny<Exception>(() => j.Decrypt("not encrypted", "LOCALKEY"));
            Assert.ThrowsAny<Exception>(() => j.Decrypt(j.Encrypt("x", "LINKKEY0"), "LOCALKEY"));
            using (LicenceListener server = new LicenceListener())
            {
                // CheckSn answers "0" for a malformed serial without any request reaching the
                // server.
                Assert.Equal("0", new RoleConfig().CheckSn("not a serial"));
                Assert.Empty(server.Requests);
            }
        }

        /// <summary>
        /// No listener is started, so nothing answers on port 18601. GetLimit and GetFreeTime fall
        /// back to -1, and CheckUser returns a message rather than "", "true" or "false".
        /// </summary>
        [Fact]
        public void An_unreachable_licence_server_gives_minus_one_and_a_message()
        {
            Assert.Equal(-1, RoleConfig.GetLimit());
            Assert.Equal(-1, RoleConfig.GetFreeTime("henry"));
            string answer = new RoleConfig().CheckUser("henry", "pw");
            Assert.NotEqual("", answer);
            Assert.NotEqual("true", answer);
            Assert.NotEqual("false", answer);
        }

        [Fact]
        public void GetMd5Hash_Type_and_the_events()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "abc");
            // The MD5 of the three bytes "abc", as lowercase hex with no separators.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", RoleConfig.GetMd5Hash(file));
            File.Delete(file);
            // controls live on the UI thread, which Mono's WinForms synchronization context then keeps
            Ui.Run(() =>
            {
                using (Control control = new Control { Width = 100, Height = 50 })
                {
                    // After Type with 4 and 0.018, the region of the 100 by 50 control leaves out
                    // the top-left corner but keeps the centre. The 1 by 1 bitmap only supplies
                    // the Graphics that this IsVisible overload takes.
                    new RoleConfig().Type(control, 4, 0.018);
                    using (Graphics g = Graphics.FromImage(new Bitmap(1, 1)))
                    {
                        Assert.False(control.Region.IsVisible(0, 0, g));
                        Assert.True(control.Region.IsVisible(50, 25, g));
                    }
                }
            });
            int free = 0, paid = 0;
            RoleConfig.FreeDelegate onFree = () => free++;
            RoleConfig.FufeiDelegate onPaid = () => paid++;
            // The events are static, so the handlers are removed again before the counts are
            // checked. Each raise must reach its handler exactly once.
            RoleConfig.FreeEvent += onFree;
            RoleConfig.FufeiEvent += onPaid;
            RoleConfig.BravetixFreeEvent();
            RoleConfig.BravetixFuFeiEvent();
            RoleConfig.FreeEvent -= onFree;
            RoleConfig.FufeiEvent -= onPaid;
            Assert.Equal(1, free);
            Assert.Equal(1, paid);
        }
    }
}
