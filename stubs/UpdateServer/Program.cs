// Stand-in for the update server, another program. Serves the files of a folder by URL path,
// /{appCode}/Updates/{x64|x86}/{file}, and answers 404 for a file it lacks.
// Usage: UpdateServer.exe PORT [FOLDER]; FOLDER is www beside this program unless given.
using System;
using System.IO;
using System.Net;

namespace Ralnenex.Payclock.AutoRecoveryTool.Stubs
{
    static class Program
    {
        static void Main(string[] args)
        {
            string folder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "www");
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + args[0] + "/"); // Requests through the proxy setting carry the update server's name
            listener.Start();
            Console.WriteLine("Serving " + folder + " on port " + args[0]);
            while (true) {
                HttpListenerContext context = listener.GetContext();
                try {
                    string file = Path.Combine(folder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/'));
                    if (File.Exists(file)) {
                        byte[] content = File.ReadAllBytes(file);
                        context.Response.ContentLength64 = content.Length;
                        context.Response.OutputStream.Write(content, 0, content.Length);
                    } else {
                        context.Response.StatusCode = 404;
                    }
                } catch (Exception ex) {
                    Console.Error.WriteLine(ex.Message);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }
    }
}
