// Stand-in for the SMS gateway (SendEasy SOAP 1.1 service, namespace http://sms.netgen.co.za/), for tests.
// Not the real gateway. It listens on 127.0.0.1, reads the SOAP 1.1 envelopes a WCF basicHttpBinding client
// sends (operation from the SOAPAction header and the body's first element) and hands them to Gateway.
//
//   dotnet sendeasy-standin.dll --port 18734 --user <uid> --password <pwd> --credits <n> --folder <dir>
using System.Globalization;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace SendEasyStandIn;

public static class Program
{
    const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

    public static int Main(string[] args)
    {
        var opts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i++)
        {
            if (!args[i].StartsWith("--")) { Console.Error.WriteLine("unexpected argument: " + args[i]); return 2; }
            string key = args[i].Substring(2);
            if (key == "help") { Usage(); return 0; }
            if (i + 1 >= args.Length) { Console.Error.WriteLine("missing value for --" + key); return 2; }
            opts[key] = args[++i];
        }

        if (!opts.TryGetValue("user", out var user) || !opts.TryGetValue("password", out var password)
            || !opts.TryGetValue("credits", out var creditsText) || !opts.TryGetValue("folder", out var folder))
        {
            Usage();
            return 2;
        }
        int port = opts.TryGetValue("port", out var portText) ? int.Parse(portText, CultureInfo.InvariantCulture) : 18734;
        double credits = double.Parse(creditsText, NumberStyles.Float, CultureInfo.InvariantCulture);

        var gateway = new Gateway(user, password, credits, folder);

        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        Console.WriteLine($"sendeasy stand-in listening on http://127.0.0.1:{port}/ (folder {Path.GetFullPath(folder)}, credits {credits.ToString(CultureInfo.InvariantCulture)})");

        while (true)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); }
            catch (HttpListenerException) { break; }
            catch (ObjectDisposedException) { break; }

            try { Handle(ctx, gateway); }
            catch (Exception ex) { Console.Error.WriteLine("request failed: " + ex.Message); }
            finally { try { ctx.Response.Close(); } catch { } }
        }
        return 0;
    }

    static void Usage()
    {
        Console.Error.WriteLine("usage: sendeasy-standin --port <n> --user <uid> --password <pwd> --credits <n> --folder <dir>");
    }

    static void Handle(HttpListenerContext ctx, Gateway gateway)
    {
        var req = ctx.Request;
        if (req.HttpMethod != "POST")
        {
            Write(ctx, 200, "text/plain; charset=utf-8",
                "SMS gateway stand-in (SOAP 1.1, http://sms.netgen.co.za/): SendSMS, SendSMSMulti, QuerySMS, QueryCreditBalance\n");
            return;
        }

        string text;
        using (var reader = new StreamReader(req.InputStream, req.ContentEncoding ?? Encoding.UTF8))
            text = reader.ReadToEnd();

        XElement? op;
        try
        {
            var doc = XDocument.Parse(text);
            var root = doc.Root;
            if (root == null || root.Name != XName.Get("Envelope", SoapNs))
            {
                Fault(ctx, "soap:VersionMismatch", "Possible SOAP version mismatch: Envelope namespace " + root?.Name.NamespaceName + " was unexpected. Expecting " + SoapNs + ".");
                return;
            }
            op = root.Element(XName.Get("Body", SoapNs))?.Elements().FirstOrDefault();
        }
        catch (XmlException ex)
        {
            Fault(ctx, "soap:Client", "Server was unable to read request. " + ex.Message);
            return;
        }

        if (op == null)
        {
            Fault(ctx, "soap:Client", "The SOAP Body holds no operation element.");
            return;
        }

        string action = (req.Headers["SOAPAction"] ?? "").Trim().Trim('"');
        string opName = op.Name.LocalName;
        if (op.Name.NamespaceName != Gateway.Ns || (action.Length > 0 && action != Gateway.Ns + opName))
        {
            Fault(ctx, "soap:Client", "Server did not recognize the value of HTTP Header SOAPAction: " + action + ".");
            return;
        }

        string resultXml;
        switch (opName)
        {
            case "SendSMS":
                resultXml = XmlConvert.ToString(gateway.SendSMS(Arg(op, "uID"), Arg(op, "pwd"), Arg(op, "destination"), Arg(op, "message"),
                    Arg(op, "source"), Arg(op, "deliveryDate"), Arg(op, "mask"), Arg(op, "trackingCode1"), Arg(op, "trackingCode2"), Arg(op, "trackingCode3")));
                break;
            case "SendSMSMulti":
                var destinations = op.Element(XName.Get("destination", Gateway.Ns))?.Elements(XName.Get("string", Gateway.Ns)).Select(e => e.Value).ToList() ?? new List<string>();
                resultXml = XmlConvert.ToString(gateway.SendSMSMulti(Arg(op, "uID"), Arg(op, "pwd"), destinations, Arg(op, "message"),
                    Arg(op, "source"), Arg(op, "deliveryDate"), Arg(op, "mask"), Arg(op, "trackingCode1"), Arg(op, "trackingCode2"), Arg(op, "trackingCode3")));
                break;
            case "QuerySMS":
                long id;
                try { id = XmlConvert.ToInt64(Arg(op, "smpID")); }
                catch (FormatException) { Fault(ctx, "soap:Client", "Server was unable to read request. smpID is not a long."); return; }
                resultXml = SecurityElementEscape(gateway.QuerySMS(Arg(op, "uID"), Arg(op, "pwd"), id));
                break;
            case "QueryCreditBalance":
                resultXml = XmlConvert.ToString(gateway.QueryCreditBalance(Arg(op, "uID"), Arg(op, "pwd")));
                break;
            default:
                Fault(ctx, "soap:Client", "Server did not recognize the value of HTTP Header SOAPAction: " + (action.Length > 0 ? action : Gateway.Ns + opName) + ".");
                return;
        }

        Console.WriteLine($"{DateTime.Now:HH:mm:ss} {opName} -> {resultXml}");
        Write(ctx, 200, "text/xml; charset=utf-8",
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<soap:Envelope xmlns:soap=\"" + SoapNs + "\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
            "<soap:Body><" + opName + "Response xmlns=\"" + Gateway.Ns + "\"><" + opName + "Result>" + resultXml + "</" + opName + "Result></" + opName + "Response></soap:Body>" +
            "</soap:Envelope>");
    }

    static string Arg(XElement op, string name) => op.Element(XName.Get(name, Gateway.Ns))?.Value ?? "";

    static string SecurityElementEscape(string s) => System.Security.SecurityElement.Escape(s) ?? "";

    static void Fault(HttpListenerContext ctx, string code, string message)
    {
        Console.WriteLine($"{DateTime.Now:HH:mm:ss} fault {code}: {message}");
        Write(ctx, 500, "text/xml; charset=utf-8",
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body><soap:Fault>" +
            "<faultcode>" + code + "</faultcode><faultstring>" + SecurityElementEscape(message) + "</faultstring><detail />" +
            "</soap:Fault></soap:Body></soap:Envelope>");
    }

    static void Write(HttpListenerContext ctx, int status, string contentType, string body)
    {
        byte[] bytes = new UTF8Encoding(false).GetBytes(body);
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = contentType;
        ctx.Response.ContentLength64 = bytes.Length;
        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
    }
}
