// Stand-in for the licence server that AppRole's Client talks to: it is not the real server.
// It listens on 127.0.0.1 at the port given on the command line, prints each request and always
// refuses: "false" to checkuser, "0" to everything else.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace LicenseServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("licence server stand-in listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    string request = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
                    Console.WriteLine(request);
                    string answer = request.StartsWith("checkuser,") ? "false" : "0";
                    byte[] data = Encoding.UTF8.GetBytes(answer);
                    stream.Write(data, 0, data.Length);
                }
            }
        }
    }
}
