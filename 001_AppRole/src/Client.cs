using System;
using System.Configuration;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace AppRole
{
    /// <summary>
    /// 与授权服务器通讯，服务器地址与端口取自调用程序配置文件的 appSettings（ServerIp、ServerPort）
    /// </summary>
    public class Client
    {
        /// <summary>
        /// 发送一条请求，返回服务器的应答；连不上服务器时返回提示文字
        /// </summary>
        /// <param name="msg">请求，如 "checkuser,name,pwd,"</param>
        /// <returns></returns>
        public string Send(string msg)
        {
            try
            {
                string ip = ConfigurationManager.AppSettings["ServerIp"];
                int port = Convert.ToInt32(ConfigurationManager.AppSettings["ServerPort"]);
                using (TcpClient tcp = new TcpClient())
                {
                    tcp.ReceiveTimeout = 10000;
                    tcp.Connect(ip, port);
                    NetworkStream stream = tcp.GetStream();
                    byte[] data = Encoding.UTF8.GetBytes(msg);
                    stream.Write(data, 0, data.Length);
                    tcp.Client.Shutdown(SocketShutdown.Send);
                    StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                    return reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                return "无法连接授权服务器";
            }
        }
    }
}
