/*
 * Keeps the program's licensing settings in static properties, so every RoleConfig instance shares
 * them. Instance methods read and write per-product values under a registry key named by Pname,
 * with suffixed value names for each item. Other methods send comma-separated commands through
 * Client and return the server's reply. Start ties these together: it checks the stored auto-login
 * or shows Login, then asks for the free time and opens Buy when it is zero. It also holds helpers
 * to clip a form's outline, hash a file and raise two static events.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Drawing;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Net.Sockets;
using System.IO;


namespace AppRole
{
    public class RoleConfig
    {

        public delegate void FreeDelegate();
        /// <summary>
        /// Both events are static, so their subscribers are shared across the whole program and are
        /// raised only through BravetixFreeEvent and BravetixFuFeiEvent.
        /// </summary>
        public static event FreeDelegate FreeEvent;

        public delegate void FufeiDelegate();
        public static event FufeiDelegate FufeiEvent;

        /// <summary>
        /// Within this class only CheckSn assigns Id, from the decrypted serial, and AddCpuid sends
        /// it later.
        /// </summary>
        private static string _id = "";
        private static string _pid = "";
        private static string _version = "";
        private static string _appName = "";
        private static string _imgPath = "";

        /// <summary>
        /// Names both the registry subkey and its values. The plain name holds the role marker, and
        /// the suffixes are 1 for the login name, 2 for the password, 3 for the serial, 7 for
        /// remember-password, 8 for first login and 9 for auto-login.
        /// </summary>
        private static string _pname = "";
        /// <summary>
        /// Start resets this on each call, so it stays "" when login fails or is cancelled.
        /// </summary>
        private static string _returnStatus = "";

        #region 属性
        /// <summary>
        /// 软件序列号
        /// </summary>
        public static string Id
        {
            get { return RoleConfig._id; }
            set { RoleConfig._id = value; }
        }

        /// <summary>
        /// 产品id
        /// </summary>
        public static string Pid
        {
            get { return RoleConfig._pid; }
            set { RoleConfig._pid = value; }
        }

        /// <summary>
        /// 版本号
        /// </summary>
        public static string Version
        {
            get { return RoleConfig._version; }
            set { RoleConfig._version = value; }
        }

        /// <summary>
        /// 应用程序名称
        /// </summary>
        public static string AppName
        {
            get { return RoleConfig._appName; }
            set { RoleConfig._appName = value; }
        }

        /// <summary>
        /// 图片路径
        /// </summary>
        public static string ImgPath
        {
            get { return RoleConfig._imgPath; }
            set { RoleConfig._imgPath = value; }
        }

        /// <summary>
        /// 注册表项名称
        /// </summary>
        public static string Pname
        {
            get { return RoleConfig._pname; }
            set { RoleConfig._pname = value; }
        }


        /// <summary>
        /// 返回值
        /// </summary>
        public static string ReturnStatus
        {
            get { return RoleConfig._returnStatus; }
            set { RoleConfig._returnStatus = value; }
        }
        #endregion

        #region 授权
        /// <summary>
        /// 判断授权
        /// </summary>
        /// <returns></returns>
        public bool CheckRole()
        {
            try
            {
                Jiami j = new Jiami();
                // Registry.GetValue returns null when the subkey is missing. When only the value
                // is missing it returns the boxed default 0, which then fails the decrypt or the
                // comparison.
                object o = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\bravetix\" + Pname, Pname, 0);
                if (o != null)
                {
                string st = j.Decrypt(o.ToString(), "LOCALKEY");
                // The role is granted only when the stored text decrypts back to Pname itself,
                // which is what SetRole writes. Any exception on the way yields false.
                if (st == Pname)
                    return true;
                else
                    return false;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 注册
        /// </summary>
        public void SetRole()
        {
            Jiami j = new Jiami();
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\bravetix\" + Pname, Pname, j.Encrypt(Pname, "LOCALKEY"), Microsoft.Win32.RegistryValueKind.String);
        }

        #endregion

        #region 写入sn
        public void SetSn(string sn)
        {
            // Unlike the name and password, the serial is stored exactly as passed.
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\bravetix\" + Pname, Pname + "3", sn, Microsoft.Win32.RegistryValueKind.String);
        }

        /// <summary>
        /// 读取sn
        /// </summary>
        /// <returns></returns>
        public string GetSn()
        {
            try
            {
                // A missing value returns the "" default. A missing subkey returns null, so
                // ToString throws and the catch returns "".
                return Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\bravetix\" + Pname, Pname + "3", "").ToString();
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        #endregion

        #region 写入用户名

        /// <summary>
        /// 写入用户名
        /// </summary>
        /// <param name="logname">用户名</param>
        /// <returns></returns>
        public void SetLogName(string logname)
        {
            Jiami j = new Jiami();
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\bravetix\" + Pname, Pname + "1", j.Encrypt(logname, "LOCALKEY"), Microsoft.Win32.RegistryValueKind.String);
        }

        /// <summary>
        /// 读取用户名
        /// </summary>
        /// <returns></returns>
        public string GetLogName()
        {
            try
            {
                Jiami j = new Jiami();
                // Yields "" when the value is absent, the subkey is missing or Decrypt throws.
                return j.Decrypt(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\bravetix\" + Pname, Pname + "1", "").ToString(), "LOCALKEY");
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// 清空用户名
        /// </summary>
        public void DeleteLogName()
        {
            RegistryKey currentUser = Registry.LocalMachine;
            // Each level of SOFTWARE, then the product folder, then Pname is opened writable and
            // checked for null, so a missing key ends the method quietly. Each handle is disposed
            // by its own using.
            using (RegistryKey software = currentUser.OpenSubKey("SOFTWARE", true))
            if (software != null)
            {
                using (RegistryKey bravetix = software.OpenSubKey("bravetix", true))
                if (bravetix != null)
                {
                    using (RegistryKey ev = bravetix.OpenSubKey(Pname, true))
                    if (ev != null)
                    {
                        object o = ev.GetValue(Pname + "1", null);
                        // Checked first because DeleteValue throws when the named value does not
                        // exist. The same pattern appears in the other Delete methods.
                        if (o != null)
                            ev.DeleteValue(Pname + "1");
                    }
                }
            }
        }
        #endregion

        #region 写入密码

        /// <summary>
        /// 写入密码
        /// </summary>
        /// <param name="psd">密码</param>
        /// <returns></returns>
        public void SetPassWord(string psd)
        {
            //密码用当前用户的 DPAPI 保护，不用源码中的固定密钥
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\bravetix\" + Pname, Pname + "2", Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(psd), null, DataProtectionScope.CurrentUser)), Microsoft.Win32.RegistryValueKind.String);
        }
        /// <summary>
        /// 读取密码
        /// </summary>
        /// <returns></returns>
        public string GetPassWord()
        {
            try
            {
                Jiami j = new Jiami();
                // Reads the raw stored text, which is either Base64 DPAPI output from SetPassWord
                // or Jiami output.
                string psd = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\bravetix\" + Pname, Pname + "2", "").ToString();
                try
                {
                    // DataProtectionScope.CurrentUser only unprotects data written by the same
                    // Windows user, so another account falls through to the Jiami path.
                    return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(psd), null, DataProtectionScope.CurrentUser));
                }
                catch (CryptographicException)
                {
                    //旧版以固定密钥写入的密码
                    return j.Decrypt(psd, "LOCALKEY");
                }
            }
            catch (Exception ex)
            {
                // Non-Base64 text makes FromBase64String throw a FormatException rather than a
                // CryptographicException, so it lands here and returns "".
                return "";
            }
        }

        /// <summary>
        /// 清空密码
        /// </summary>
        public void DeletePsd()
        {
            RegistryKey currentUser = Registry.LocalMachine;
            using (RegistryKey software = currentUser.OpenSubKey("SOFTWARE", true))
            if (software != null)
            {
                using (RegistryKey bravetix = software.OpenSubKey("bravetix", true))
                if (bravetix != null)
                {
                    using (RegistryKey ev = bravetix.OpenSubKey(Pname, true))
                    if (ev != null)
                    {
                        object o = ev.GetValue(Pname + "2", null);
                        if (o != null)
                            ev.DeleteValue(Pname + "2");
                    }
                }
            }
        }
        #endregion

        #region 是否是第一次登录
        /// <summary>
        /// 写入首次登录标记
        /// </summary>
        /// <returns></returns>
        public void SetFirstLogin()
        {
            // The flag is the literal "1", and GetFirstLogin returns "" until it is written.
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\bravetix\" + Pname, Pname + "8", "1", Microsoft.Win32.RegistryValueKind.String);
        }

        /// <summary>
        /// 读取首次登录标记
        /// </summary>
        /// <returns></returns>
        public string GetFirstLogin()
        {
            try
            {
                return Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\bravetix\" + Pname, Pname + "8", "").ToString();
            }
            catch (Exception ex)
            {
                return "";
            }
        }
        /// <summary>
        /// 写入记住密码状态
        /// </summary>
        /// <returns></returns>
        public void SetRePwdStatus()
        {
            // Same "1" flag convention, cleared by DeleteRePwdStatus.
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\bravetix\" + Pname, Pname + "7", "1", Microsoft.Win32.RegistryValueKind.String);
        }

        /// <summary>
        /// 读取记住密码状态
        /// </summary>
        /// <returns></returns>
        public string GetRePwdStatus()
        {
            try
            {
                return Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\bravetix\" + Pname, Pname + "7", "").ToString();
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// 清空记住密码状态
        /// </summary>
        public void DeleteRePwdStatus()
        {
            RegistryKey currentUser = Registry.LocalMachine;
            using (RegistryKey software = currentUser.OpenSubKey("SOFTWARE", true))
            if (software != null)
            {
                using (RegistryKey bravetix = software.OpenSubKey("bravetix", true))
                if (bravetix != null)
                {
                    using (RegistryKey ev = bravetix.OpenSubKey(Pname, true))
                    if (ev != null)
                    {
                        object o = ev.GetValue(Pname + "7", null);
                        if (o != null)
                            ev.DeleteValue(Pname + "7");
                    }
                }
            }
        }
        #endregion

        #region 设置自动登录
        /// <summary>
        /// 写入自动登录状态
        /// </summary>
        /// <returns></returns>
        public void SetAutoLogin(string logname)
        {
            Jiami j = new Jiami();
            // Stores the name encrypted. IsAutoLogin compares its decrypted form with the stored
            // login name.
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\bravetix\" + Pname, Pname + "9", j.Encrypt(logname, "LOCALKEY"), Microsoft.Win32.RegistryValueKind.String);
        }

        /// <summary>
        /// 读取自动登录状态
        /// </summary>
        /// <returns></returns>
        public string GetAutoLogin()
        {
            try
            {
                Jiami j = new Jiami();
                return j.Decrypt(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\bravetix\" + Pname, Pname + "9", "").ToString(), "LOCALKEY");
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// 清空自动登录状态
        /// </summary>
        public void DeleteAutoLogin()
        {
            RegistryKey currentUser = Registry.LocalMachine;
            using (RegistryKey software = currentUser.OpenSubKey("SOFTWARE", true))
            if (software != null)
            {
                using (RegistryKey bravetix = software.OpenSubKey("bravetix", true))
                if (bravetix != null)
                {
                    using (RegistryKey ev = bravetix.OpenSubKey(Pname, true))
                    if (ev != null)
                    {
                        object o = ev.GetValue(Pname + "9", null);
                        if (o != null)
                            ev.DeleteValue(Pname + "9");
                    }
                }
            }
        }
        #endregion
        #region 事件

        /// <summary>
        /// 购买
        /// </summary>
        public void Buy(string logname,string psd)
        {
            Jiami j = new Jiami();
            // All three query values pass through Jiami.Encrypt with the same key string, and the
            // return path carries the product id from Pid.
            string url = "http://www.shop.example/does.aspx?mode="+j.Encrypt(logname, "LINKKEY0") + "&key=" + j.Encrypt(psd, "LINKKEY0")+"&returnurl="+j.Encrypt("pay/pay.aspx?pid=" + RoleConfig.Pid, "LINKKEY0");
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                //Mono 下外壳打不开网址时，交给 xdg-open
                System.Diagnostics.Process.Start("xdg-open", "\"" + url + "\"");
            }
        }

        /// <summary>
        /// 是否自动登录
        /// </summary>
        /// <returns></returns>
        public bool IsAutoLogin()
        {
            // True only when both stored names decrypt to the same non-empty text. For example
            // "user1" and "user1" passes, while "" or a mismatch does not.
            return (GetAutoLogin() != "" && GetLogName() == GetAutoLogin());
        }
        /// <summary>
        /// 判用户名与密码
        /// </summary>
        /// <param name="logname"></param>
        /// <param name="psd"></param>
        /// <returns></returns>
        public string CheckUser(String logname, string psd)
        {
            Client client = new Client();
            // Sends the command with a trailing comma and returns the reply unchanged. Start
            // treats "true" as success and "false" as a bad name or password, and shows any other
            // reply as is.
            return client.Send("checkuser," + logname + "," + psd + ",");
        }
        public void AddLog(string logname)
        {
            Client client = new Client();
            // The login record carries the name, the product id, the version and the
            // MacIp.GetMac() result.
            client.Send("addlogmac," + logname + "," + RoleConfig.Pid + "," + RoleConfig.Version + "," + MacIp.GetMac() + ",");
        }
        #endregion


        /// <summary>
        /// 检测序列号
        /// </summary>
        /// <param name="sn"></param>
        /// <returns></returns>
        public string CheckSn(string sn)
        {


            try
            {
                Jiami j = new Jiami();
                string id1 = j.Decrypt(sn, "SNKEY000");
                // Id is assigned before the network call, so it keeps the new value even when Send
                // then throws.
                RoleConfig.Id = id1;
                Cpuid cu = new Cpuid();
                string rnum = cu.getRNum();
                Client client = new Client();
                return client.Send("checksn2," + rnum + "," + RoleConfig.Id + "," + RoleConfig.Pid + ",");
            }
            catch (Exception ex)
            {
                // "0" is returned for a decrypt failure as well as a network failure.
                return "0";
            }
        }

        /// <summary>
        /// 通知服务器本机CPUID
        /// </summary>
        public void AddCpuid()
        {
            Cpuid cu = new Cpuid();
            string rnum = cu.getRNum();
            Client client = new Client();
            // Reads RoleConfig.Id, so it belongs after CheckSn or after Id has been set.
            client.Send("addcpuid," + rnum + "," + RoleConfig.Id + ",");
        }

        /// <summary>
        /// 启动
        /// </summary>
        /// <returns>
        /// 1、正式使用 2、试用结束，未购买 3、试用结束，购买
        /// </returns>
        public string Start()
        {
            // Cleared first so a failed or cancelled login returns "".
            ReturnStatus = "";
            if (IsAutoLogin())
            {
                RoleConfig config = new RoleConfig();
                // The stored password is sent even though the stored auto-login name is what
                // IsAutoLogin compared, and the two names are equal by then.
                string result = config.CheckUser(GetLogName(), GetPassWord());
                if (result == "true")
                {
                    config.AddLog(GetAutoLogin());
                    ReturnStatus = "1";
                    // GetFreeTime returns -1 on failure, so only a reply of exactly 0 opens Buy.
                    if (RoleConfig.GetFreeTime(GetAutoLogin()) == 0)
                    {
                        Buy b = new Buy();
                        b.ShowDialog();
                        // Buy closes with OK after a successful activation, giving "2". Any other
                        // close gives "3".
                        if (b.DialogResult == DialogResult.OK)//正常使用
                        {
                            ReturnStatus = "2";
                        }
                        else
                        {
                            ReturnStatus = "3";
                        }
                    }
                }
                else
                {
                    // Clears the auto-login entry so the next Start shows the Login dialog.
                    config.DeleteAutoLogin();
                    if (result == "false")
                    {
                        result = "用户名密码错误";
                    }
                    MessageBox.Show(result);
                }
            }
            else
            {
                Login l = new Login();
                l.ShowDialog();
                if (l.DialogResult == DialogResult.OK)
                {
                    ReturnStatus = "1";
                    // Uses the name that Login left in its static field after a successful dialog.
                    if (RoleConfig.GetFreeTime(Login.lname) == 0)
                    {
                        Buy b = new Buy();
                        b.ShowDialog();
                        if (b.DialogResult == DialogResult.OK)//正常使用
                        {
                            ReturnStatus = "2";
                        }
                        else
                        {
                            ReturnStatus = "3";
                        }
                    }

                }
            }

            return ReturnStatus;

        }

        public void Type(Control sender, int p_1, double p_2)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            // Eight points chamfer each corner by p_1 pixels. For 475x301 with p_1 = 4 they run
            // (0,4), (4,0), (471,0), (475,4), (475,297), (471,301), (4,301), (0,297). The small
            // tension 0.018 keeps the curve close to straight lines between them.
            path.AddClosedCurve(new Point[]{new Point(0, p_1),
                 new Point(p_1, 0),
                 new Point(sender.Width - p_1, 0),
                 new Point(sender.Width, p_1),
                 new Point(sender.Width, sender.Height - p_1),
                 new Point(sender.Width - p_1, sender.Height),
                 new Point(p_1, sender.Height),
                 new Point(0, sender.Height - p_1)},
                              (float)p_2);
            // The window is clipped to this outline, and the area outside it is neither drawn nor
            // clickable.
            sender.Region = new Region(path);
        }
        public static void BravetixFreeEvent()
        {
            // The event is invoked directly, so a handler must be attached before this is called.
            FreeEvent();
        }
        public static void BravetixFuFeiEvent()
        {
            FufeiEvent();
        }


        /// <summary>
        /// 返回文件的MD5值
        /// </summary>
        /// <param name="filename">文件名及路径</param>
        /// <returns></returns>
        public static string GetMd5Hash(string filename)
        {
            // Reads the whole file into memory in one Read call before hashing.
            FileStream file = new FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            byte[] b = new byte[file.Length];
            file.Read(b, 0, b.Length);
            file.Flush();
            file.Close();
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] data = md5.ComputeHash(b);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            if (data.Length > 0)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    // "x2" writes each byte as two lowercase hex digits, for example 10 becomes
                    // "0a", so the 16-byte MD5 gives a 32-character string.
                    sb.Append(data[i].ToString("x2"));
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 获取剩余数量
        /// </summary>
        /// <returns></returns>
        public static int GetLimit()
        {
            Client client = new Client();
            try
            {
                // The reply must parse as an int. A non-numeric reply or a network failure returns
                // -1.
                return Convert.ToInt32(client.Send("getlimit,"+RoleConfig.Pid+","));
            }
            catch (Exception ex)
            {
                return -1;
            }
        }


        public static int GetFreeTime(string logname)
        {
            Client client = new Client();
            try
            {
                // Same conversion as GetLimit. Start opens Buy only when this returns 0.
                return Convert.ToInt32(client.Send("getfreetime," + logname + "," + RoleConfig.Pid + ","));
            }
            catch (Exception ex)
            {
                return -1;
            }
        }
    }
}
