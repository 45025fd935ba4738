// Stand-in for the awarding agency's offer server and for the VIES check service, so that the
// program's online offers and its NIP check can run on this machine. It is not the real service:
// it serves the estimate files in its offers folder and answers from its register file.
//
//   GET  /getAgencyUrl.php?id=A   the agency's addresses (Agency XML)
//   GET  /offers?agency=A          the offers of agency A (UrlOfferList XML)
//   GET  /offer?id=X               the offer file X as it is, 404 when there is none
//   POST /VIES                     IVIES.Check over basicHttpBinding (SOAP 1.1)
//
// Usage: AgencyService [port], port 80 by default.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

int port = args.Length > 0 ? int.Parse(args[0]) : 80;
string dataFolder = AppContext.BaseDirectory;
string offersFolder = Path.Combine(dataFolder, "offers");

var listener = new HttpListener();
listener.Prefixes.Add("http://+:" + port + "/");
listener.Start();
Console.WriteLine("Agency service stub listening on port " + port);

while (true)
{
    HttpListenerContext context = listener.GetContext();
    try
    {
        Handle(context);
    }
    catch (Exception e)
    {
        Console.WriteLine(e);
        context.Response.StatusCode = 500;
    }
    context.Response.Close();
}

void Handle(HttpListenerContext context)
{
    HttpListenerRequest request = context.Request;
    string path = request.Url.AbsolutePath;
    Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery);

    if (request.HttpMethod == "GET" && path == "/getAgencyUrl.php")
    {
        string agency = request.QueryString["id"] ?? "";
        string host = "http://" + request.Url.Authority;
        var xml = new XElement("Agency",
            new XElement("GetOffers", host + "/offers?agency=" + Uri.EscapeDataString(agency)),
            new XElement("GetOffer", host + "/offer?id={0}"));
        SendXml(context, xml);
    }
    else if (request.HttpMethod == "GET" && path == "/offers")
    {
        string agency = request.QueryString["agency"];
        var offers = new XElement("Offers");
        foreach (string file in OfferFiles())
        {
            XElement estimate = XElement.Load(file);
            if ((string)estimate.Element("Agency") == agency)
            {
                offers.Add(new XElement("Offer",
                    new XElement("Id", Path.GetFileNameWithoutExtension(file)),
                    new XElement("Name", (string)estimate.Element("ProjectDescription"))));
            }
        }
        SendXml(context, new XElement("UrlOfferList", offers));
    }
    else if (request.HttpMethod == "GET" && path == "/offer")
    {
        string file = OfferFiles().FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == request.QueryString["id"]);
        if (file == null)
        {
            context.Response.StatusCode = 404;
            return;
        }
        Send(context, File.ReadAllBytes(file));
    }
    else if (request.HttpMethod == "POST" && path == "/VIES")
    {
        XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        XNamespace tempuri = "http://tempuri.org/";
        XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
        XElement check = XElement.Load(request.InputStream).Descendants(tempuri + "Check").First();
        string answer = Lookup((string)check.Element(tempuri + "countryCode"), (string)check.Element(tempuri + "vatNumber"));
        var result = new XElement(tempuri + "CheckResult");
        if (answer == null)
            result.Add(new XAttribute(XNamespace.Xmlns + "i", xsi), new XAttribute(xsi + "nil", "true"));
        else
            result.Value = answer;
        SendXml(context, new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", soap),
            new XElement(soap + "Body", new XElement(tempuri + "CheckResponse", result))));
    }
    else
    {
        context.Response.StatusCode = 404;
    }
}

string[] OfferFiles()
{
    return Directory.GetFiles(offersFolder, "*.xml").OrderBy(f => f).ToArray();
}

// Name and address of the register entry for the country code and number, or null when the
// number is not registered. A line of the register: code|number|name|address.
string Lookup(string countryCode, string vatNumber)
{
    string number = new string((vatNumber ?? "").Where(char.IsLetterOrDigit).ToArray());
    foreach (string line in File.ReadAllLines(Path.Combine(dataFolder, "register.txt"), Encoding.UTF8))
    {
        string[] fields = line.Split('|');
        if (fields.Length == 4 && string.Equals(fields[0], countryCode?.Trim(), StringComparison.OrdinalIgnoreCase) && fields[1] == number)
            return fields[2] + ", " + fields[3];
    }
    return null;
}

void SendXml(HttpListenerContext context, XElement xml)
{
    Send(context, new UTF8Encoding(false).GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + xml.ToString(SaveOptions.DisableFormatting)));
}

// Every answer is UTF-8 XML; WebClient decodes it with the charset named here.
void Send(HttpListenerContext context, byte[] body)
{
    context.Response.ContentType = "text/xml; charset=utf-8";
    context.Response.ContentLength64 = body.Length;
    context.Response.OutputStream.Write(body, 0, body.Length);
}
