// Stand-in for the update server, another program. Serves the files of a folder by URL path,
// /{appCode}/Updates/{x64|x86}/{file}, and answers 404 for a file it lacks. It also answers the update web service,
// SOAP 1.1 POSTs to /updatewebservice.asmx, from the releases in catalog.txt beside it, read anew for each call.
// Usage: UpdateServer.exe PORT [FOLDER]; FOLDER is www beside this program unless given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Ralnenex.Payclock.AutoRecoveryTool.Stubs
{
    static class Program
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Service = "http://tempuri.org/";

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
                    string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
                    string file = Path.Combine(folder, path.TrimStart('/'));
                    byte[] content = null;
                    if (context.Request.HttpMethod == "POST" && path.Equals("/updatewebservice.asmx", StringComparison.OrdinalIgnoreCase)) {
                        XElement request = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                        XElement envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                                                         new XElement(Soap + "Body", Answer(request)));
                        content = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
                        context.Response.ContentType = "text/xml; charset=utf-8";
                    } else if (File.Exists(file)) {
                        content = File.ReadAllBytes(file);
                    }
                    if (content != null) {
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

        // The <Operation>Response to the request element of an operation of UpdateWebService
        private static XElement Answer(XElement request)
        {
            string operation = request.Name.LocalName;
            Func<string, string> sent = name => (string)request.Element(Service + name);
            switch (operation) {
                case "ApplicationUpdateAvailable": {
                    string[] newest = Releases(sent, bool.Parse(sent("isX64")) ? "x64" : "x86").FirstOrDefault();
                    bool available = newest != null && new Version(newest[4]) > new Version(sent("versionString"));
                    return Response(operation, available ? "UpdateAvailable" : "UpdateNotAvailable",
                                    "filename", available ? newest[6] : sent("filename"));
                }
                case "GetLatestInstallerDownloadUrl": {
                    string[] newest = Releases(sent, bool.Parse(sent("isX86")) ? "x86" : "x64").FirstOrDefault();
                    if (newest == null) {
                        return Response(operation, "", "UploadTime", sent("UploadTime"), "BuildVersion", sent("BuildVersion"));
                    }
                    return Response(operation, string.Format("http://www.onlineupdate.example/{0}/Updates/{1}/{2}", newest[2], newest[3], newest[6]),
                                    "UploadTime", newest[5], "BuildVersion", newest[4]);
                }
                case "GetNewsAndAlerts": {
                    string[] newest = Releases(sent, null).FirstOrDefault();
                    return Response(operation, newest == null ? "" : newest[7]);
                }
                case "GetLatestUpgrade": {
                    string[] upgrade = Releases(sent, bool.Parse(sent("isX86")) ? "x86" : "x64")
                        .FirstOrDefault(release => new Version(release[4]).Major == int.Parse(sent("updateManagerMajorVersion")));
                    return Response(operation, upgrade != null ? "UpdateAvailable" : "UpdateNotAvailable",
                                    "filename", upgrade != null ? upgrade[6] : sent("filename"),
                                    "version", upgrade != null ? upgrade[4] : sent("version"));
                }
                default:
                    throw new NotSupportedException("Unknown operation " + operation);
            }
        }

        // The catalog's releases of the request's program and application, for a platform unless it is null, newest first
        private static IEnumerable<string[]> Releases(Func<string, string> sent, string platform)
        {
            return File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalog.txt"))
                .Where(line => line.Length > 0 && !line.StartsWith("#"))
                .Select(line => line.Split('|'))
                .Where(release => release[0] == sent("programCode") && release[1] == sent("applicationCode") &&
                                  (platform == null || release[3] == platform))
                .OrderByDescending(release => new Version(release[4]));
        }

        // The result, then each ref parameter as a name and its value; a null value is left out as the client left it out
        private static XElement Response(string operation, string result, params string[] namesAndValues)
        {
            XElement response = new XElement(Service + (operation + "Response"), new XElement(Service + (operation + "Result"), result));
            for (int i = 0; i < namesAndValues.Length; i += 2) {
                if (namesAndValues[i + 1] != null) response.Add(new XElement(Service + namesAndValues[i], namesAndValues[i + 1]));
            }
            return response;
        }
    }
}
