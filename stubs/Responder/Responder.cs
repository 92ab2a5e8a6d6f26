// Stand-in for the web service that the connection screen asks for this machine's public address:
// an HTTP listener on 127.0.0.1 and the port given on the command line. A POST of GET_ISP_ADDRESS
// gets the caller's address as the listener sees it; any other command gets an error.
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Responder
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            HttpListener l = new HttpListener();
            l.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
            l.Start();
            Console.WriteLine("responder on http://127.0.0.1:" + args[0] + "/");
            while (true)
            {
                HttpListenerContext c = l.GetContext();
                string command = new StreamReader(c.Request.InputStream).ReadToEnd().Trim();
                object reply = command == "GET_ISP_ADDRESS"
                    ? new { error = 0, errorMessage = "", data = c.Request.RemoteEndPoint.Address.ToString() }
                    : new { error = 1, errorMessage = "Unknown command", data = "" };
                byte[] b = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
                c.Response.ContentType = "application/json";
                c.Response.OutputStream.Write(b, 0, b.Length);
                c.Response.Close();
            }
        }
    }
}
