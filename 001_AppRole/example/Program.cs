using System;
using System.Windows.Forms;
using AppRole;

namespace AppRoleExample
{
    /// <summary>
    /// Plays the host program: sets RoleConfig's statics, calls Start() and prints the outcome.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            RoleConfig.Pname = "AppRoleExample";
            RoleConfig.Pid = "1";
            RoleConfig.AppName = "示例程序";
            RoleConfig.Version = "1.0";
            RoleConfig.ImgPath = "";
            RoleConfig config = new RoleConfig();
            string status = config.Start();
            Console.WriteLine("Start: \"" + status + "\"");
            Console.WriteLine("CheckRole: " + config.CheckRole());
        }
    }
}
