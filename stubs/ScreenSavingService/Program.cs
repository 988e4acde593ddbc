// Stand-in for the usage-upload SOAP 1.1 service that MisWebService.ScreenSavingSoapClient calls.
// Usage: ScreenSavingService.exe records.csv [http://127.0.0.1:8091/]
// Each SaveData request is appended to records.csv as one line
// PID,PPW,SN,Model,MAC,OSVersion,StartTime,EndTime,RunTimeMins, and SaveDataResult answers the
// number of records the file then holds. Anything else gets a SOAP fault with HTTP 500.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;

namespace ScreenSavingService
{
    public static class Program
    {
        const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        const string ServiceNamespace = "http://tempuri.org/";
        static readonly string[] Fields = { "PID", "PPW", "SN", "Model", "MAC", "OSVersion", "StartTime", "EndTime", "RunTimeMins" };

        public static void Main(string[] args)
        {
            string recordFile = args[0];
            string prefix = args.Length > 1 ? args[1] : "http://127.0.0.1:8091/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Listening on " + prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string body;
                int status = 200;
                try
                {
                    body = SaveData(context.Request, recordFile);
                }
                catch (Exception ex)
                {
                    status = 500;
                    body = "<s:Fault><faultcode>s:Client</faultcode><faultstring>" +
                        System.Security.SecurityElement.Escape(ex.Message) + "</faultstring></s:Fault>";
                }
                byte[] reply = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"" + SoapNamespace + "\"><s:Body>" + body + "</s:Body></s:Envelope>");
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }

        static string SaveData(HttpListenerRequest request, string recordFile)
        {
            if (request.HttpMethod != "POST")
            {
                throw new InvalidOperationException("Only POST is served.");
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(request.InputStream);
            XmlElement saveData = doc.GetElementsByTagName("SaveData", ServiceNamespace).OfType<XmlElement>().FirstOrDefault();
            if (saveData == null)
            {
                throw new InvalidOperationException("No SaveData element.");
            }
            string line = string.Join(",", Fields.Select(f => saveData[f, ServiceNamespace]?.InnerText ?? ""));
            File.AppendAllText(recordFile, line + Environment.NewLine);
            int count = File.ReadAllLines(recordFile).Length;
            return "<SaveDataResponse xmlns=\"" + ServiceNamespace + "\"><SaveDataResult>" + count + "</SaveDataResult></SaveDataResponse>";
        }
    }
}
