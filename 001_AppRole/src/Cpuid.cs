namespace AppRole
{
    /// <summary>
    /// 本机CPU标识
    /// </summary>
    public class Cpuid
    {
        /// <summary>
        /// 读取注册表中的处理器标识，没有时返回空
        /// </summary>
        /// <returns></returns>
        public string getRNum()
        {
            object o = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\CentralProcessor\0", "Identifier", "");
            return o == null ? "" : o.ToString();
        }
    }
}
