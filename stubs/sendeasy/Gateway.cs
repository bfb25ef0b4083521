// Stand-in for the SMS gateway (SendEasy SOAP 1.1 service, namespace http://sms.netgen.co.za/), for tests.
// Not the real gateway. This is the gateway's work: it checks the login it was started with, keeps a credit
// balance (one credit per 160-character part), gives each accepted message a new id, records each message as
// <folder>/<id>.json and reports a message's status from its record. Codes are those xSendEasy.ReturnErrorDetail
// knows: -10 Invalid Login, -25 Insufficient credit, -40 Partially Sent, -50 Error queuing SMS, -60 SMS not found.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace SendEasyStandIn;

public sealed class Gateway
{
    public const string Ns = "http://sms.netgen.co.za/";

    public const int InvalidLogin = -10;
    public const int InsufficientCredit = -25;
    public const int PartiallySent = -40;
    public const int ErrorQueuing = -50;
    public const int NotFound = -60;

    const int PartLength = 160;

    readonly string user;
    readonly string password;
    readonly string folder;
    readonly object sync = new object();
    static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    double credits;
    long nextId;

    public Gateway(string user, string password, double credits, string folder)
    {
        this.user = user;
        this.password = password;
        this.credits = credits;
        this.folder = Path.GetFullPath(folder);
        Directory.CreateDirectory(this.folder);

        // Ids go on from the messages already recorded in the folder.
        long last = 1000;
        foreach (string file in Directory.GetFiles(this.folder, "*.json"))
            if (long.TryParse(Path.GetFileNameWithoutExtension(file), NumberStyles.None, CultureInfo.InvariantCulture, out long id) && id > last)
                last = id;
        nextId = last + 1;
    }

    bool LoginOk(string uID, string pwd) => string.Equals(uID, user, StringComparison.Ordinal) && string.Equals(pwd, password, StringComparison.Ordinal);

    static int Parts(string message) => Math.Max(1, (message.Length + PartLength - 1) / PartLength);

    static bool ValidDestination(string destination) => Regex.IsMatch(destination, @"^[0-9]{8,15}$");

    /// <summary>Returns the new message id, or a negative code.</summary>
    public long SendSMS(string uID, string pwd, string destination, string message, string source, string deliveryDate,
        string mask, string trackingCode1, string trackingCode2, string trackingCode3)
    {
        lock (sync)
        {
            if (!LoginOk(uID, pwd)) return InvalidLogin;
            if (!ValidDestination(destination) || !TryDeliveryTime(deliveryDate, out DateTime? when)) return ErrorQueuing;

            int parts = Parts(message);
            if (credits < parts) return InsufficientCredit;

            return Queue(destination, message, parts, source, deliveryDate, when, mask, trackingCode1, trackingCode2, trackingCode3);
        }
    }

    /// <summary>Returns how many messages were accepted, or a negative code (-40 when only some were).</summary>
    public int SendSMSMulti(string uID, string pwd, IList<string> destinations, string message, string source, string deliveryDate,
        string mask, string trackingCode1, string trackingCode2, string trackingCode3)
    {
        lock (sync)
        {
            if (!LoginOk(uID, pwd)) return InvalidLogin;
            if (destinations.Count == 0 || !TryDeliveryTime(deliveryDate, out DateTime? when)) return ErrorQueuing;

            int parts = Parts(message);
            if (credits < parts) return InsufficientCredit;

            int sent = 0;
            bool creditRanOut = false;
            foreach (string destination in destinations)
            {
                if (!ValidDestination(destination)) continue;
                if (credits < parts) { creditRanOut = true; continue; }
                if (Queue(destination, message, parts, source, deliveryDate, when, mask, trackingCode1, trackingCode2, trackingCode3) > 0) sent++;
            }

            if (sent == destinations.Count) return sent;
            if (sent > 0) return PartiallySent;
            return creditRanOut ? InsufficientCredit : ErrorQueuing;
        }
    }

    /// <summary>Returns the message's status from its record, or a negative code as text.</summary>
    public string QuerySMS(string uID, string pwd, long smpID)
    {
        lock (sync)
        {
            if (!LoginOk(uID, pwd)) return InvalidLogin.ToString(CultureInfo.InvariantCulture);

            string path = RecordPath(smpID);
            if (smpID <= 0 || !File.Exists(path)) return NotFound.ToString(CultureInfo.InvariantCulture);

            var record = JsonNode.Parse(File.ReadAllText(path))!.AsObject();
            string status = (string?)record["status"] ?? "";

            // A scheduled message counts as sent once its delivery time has come.
            if (status == "Scheduled" && DateTime.TryParse((string?)record["deliveryDate"], CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out DateTime due) && due <= DateTime.Now)
            {
                status = "Sent";
                record["status"] = status;
                record["sent"] = due.ToString("o", CultureInfo.InvariantCulture);
                File.WriteAllText(path, record.ToJsonString(JsonOptions));
            }
            return status;
        }
    }

    /// <summary>Returns the credits left, or -10 for a wrong login.</summary>
    public double QueryCreditBalance(string uID, string pwd)
    {
        lock (sync)
        {
            if (!LoginOk(uID, pwd)) return InvalidLogin;
            return credits;
        }
    }

    string RecordPath(long id) => Path.Combine(folder, id.ToString(CultureInfo.InvariantCulture) + ".json");

    static bool TryDeliveryTime(string deliveryDate, out DateTime? when)
    {
        when = null;
        if (string.IsNullOrWhiteSpace(deliveryDate)) return true;
        if (!DateTime.TryParse(deliveryDate, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out DateTime parsed)) return false;
        when = parsed;
        return true;
    }

    long Queue(string destination, string message, int parts, string source, string deliveryDate, DateTime? when,
        string mask, string trackingCode1, string trackingCode2, string trackingCode3)
    {
        DateTime now = DateTime.Now;
        bool later = when.HasValue && when.Value > now;
        long id = nextId;

        var record = new JsonObject
        {
            ["id"] = id,
            ["destination"] = destination,
            ["message"] = message,
            ["parts"] = parts,
            ["source"] = source,
            ["deliveryDate"] = deliveryDate,
            ["mask"] = mask,
            ["trackingCode1"] = trackingCode1,
            ["trackingCode2"] = trackingCode2,
            ["trackingCode3"] = trackingCode3,
            ["received"] = now.ToString("o", CultureInfo.InvariantCulture),
            ["status"] = later ? "Scheduled" : "Sent",
            ["sent"] = later ? null : now.ToString("o", CultureInfo.InvariantCulture),
        };

        try
        {
            File.WriteAllText(RecordPath(id), record.ToJsonString(JsonOptions));
        }
        catch (IOException) { return ErrorQueuing; }
        catch (UnauthorizedAccessException) { return ErrorQueuing; }

        nextId++;
        credits -= parts;
        return id;
    }
}
