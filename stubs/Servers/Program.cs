// Stand-in servers for the outside services that BioScan talks to, bound to 127.0.0.1 only
// (stubs/setup.sh points their host names here). Each group below says what it stands in for.
// Files are kept in /var/lib/bioscan-stubs: records.log (the log server's) and updates/ (the feed).
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.StaticFiles;
using Suprema;

const string Data = "/var/lib/bioscan-stubs";
string[] fingerNames = { "lt", "li", "lm", "lr", "lp", "rt", "ri", "rm", "rr", "rp" };

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.ConfigureKestrel(kestrel =>
{
    var certificate = X509Certificate2.CreateFromPemFile(Data + "/server.crt", Data + "/server.key");
    foreach (int port in new[] { 3037, 8080, 443 })
        kestrel.Listen(IPAddress.Loopback, port, listen => listen.UseHttps(certificate));
    foreach (int port in new[] { 8081, 80 })
        kestrel.Listen(IPAddress.Loopback, port);
});
var app = builder.Build();

static async Task<JsonNode> Body(HttpRequest request) => JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync());

// The matcher (https://matcher.example:3037/matcher): finger and template types from types.json,
// and enrolled people kept in memory by bionumber, their templates compared by the Suprema
// stand-in's own rule.
var types = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "types.json")));
var people = new ConcurrentDictionary<string, JsonNode>();
var matcher = app.MapGroup("/matcher").RequireHost("*:3037");
matcher.MapGet("/fingers", () => Results.Content(types["fingers"].ToJsonString(), "application/json"));
matcher.MapGet("/templates", () => Results.Content(types["templates"].ToJsonString(), "application/json"));

float Score(byte[] probe, JsonNode finger)
{
    if (finger == null || (bool?)finger["skip"] == true || string.IsNullOrEmpty((string)finger["fpiso"]))
        return 0;
    return FingerprintTemplate.Similarity(probe, probe.Length, Convert.FromBase64String((string)finger["fpiso"]), (int)finger["fpisosize"]);
}

matcher.MapPost("/enroll", async (HttpRequest request) =>
{
    var enroll = await Body(request);
    var person = enroll["person"] ?? (enroll["person"] = new JsonObject());
    string bionumber = (string)person["bionumber"];
    if (string.IsNullOrWhiteSpace(bionumber))
        person["bionumber"] = bionumber = Guid.NewGuid().ToString("N");
    people[bionumber] = enroll;
    return Results.Json(new { message = "SUCCESS", content = bionumber });
});

matcher.MapPost("/identify", async (HttpRequest request) =>
{
    var probe = Convert.FromBase64String((string)(await Body(request))["fp"]);
    var best = people.Select(person => (bionumber: person.Key, score: fingerNames.Max(name => Score(probe, person.Value[name]))))
        .OrderByDescending(candidate => candidate.score).FirstOrDefault();
    bool found = best.bionumber != null && best.score >= FingerprintTemplate.MatchScore;
    return Results.Json(new { found, taldario = "", bioid = found ? best.bionumber : "" });
});

matcher.MapPost("/verify", async (HttpRequest request) =>
{
    var verify = await Body(request);
    string type = (string)verify["type"], value = (string)verify["value"];
    if (!new[] { "bionumber", "nationalid", "principalnhif", "dependantnhif" }.Contains(type))
        return Results.BadRequest("Unknown verify type " + type);
    var probe = Convert.FromBase64String((string)verify["fp"]);
    var person = people.Values.FirstOrDefault(enroll => (string)enroll["person"][type] == value);
    var finger = person == null ? null
        : fingerNames.Select(name => person[name]).FirstOrDefault(f => f != null && (int)f["fingerid"] == (int)verify["index"]);
    bool matched = Score(probe, finger) >= FingerprintTemplate.MatchScore;
    return Results.Json(new { matched, bionumber = matched ? (string)person["person"]["bionumber"] : "none" });
});

// The log server (https://records.example:3037/api/files/log): appends each posted entry to records.log.
app.MapPost("/api/files/log", async (HttpRequest request) =>
{
    string entry = await new StreamReader(request.Body).ReadToEndAsync();
    await File.AppendAllTextAsync(Path.Combine(Data, "records.log"), entry + Environment.NewLine);
    return Results.Ok();
}).RequireHost("*:3037");

// The member registry, Spire (https://spire.example:8080/taldario-rest and
// https://members.example:8080/member-rest): sessions, and members kept in memory by member id with
// the templates of their fingerprint images, by NIST index.
var sessions = new ConcurrentDictionary<string, bool>();
var members = new ConcurrentDictionary<string, Dictionary<int, byte[]>>();
IResult Answer(JsonNode request, string content, string contentType, string memberId = null, int status = 200) =>
    Results.Json(new { transactionId = (string)request?["transactionId"], sessionId = (string)request?["sessionId"], content, contentType, memberId }, statusCode: status);
IResult Refused(JsonNode request) => Answer(request, "INVALID_SESSION", "ERROR", null, 401);
bool IsOpen(JsonNode request) => sessions.ContainsKey((string)request["sessionId"] ?? "");

byte[] TemplateOf(string imagedata)
{
    var grey = FingerprintTemplate.FromImageFile(Convert.FromBase64String(imagedata ?? ""), out int width, out int height);
    return grey == null ? null : FingerprintTemplate.Extract(grey, width, height, out _);
}

var taldario = app.MapGroup("/taldario-rest/rest/publicapi").RequireHost("*:8080");
taldario.MapPost("/open", async (HttpRequest request) =>
{
    var open = await Body(request);
    open["sessionId"] = Guid.NewGuid().ToString();
    sessions[(string)open["sessionId"]] = true;
    return Answer(open, "SUCCESS", "SESSION");
});
taldario.MapPost("/close", async (HttpRequest request) =>
{
    var close = await Body(request);
    return sessions.TryRemove((string)close["sessionId"] ?? "", out _) ? Answer(close, "SUCCESS", "SESSION") : Refused(close);
});

var registry = app.MapGroup("/member-rest/rest/publicapi").RequireHost("*:8080");
registry.MapPost("/registerMember", async (HttpRequest request) =>
{
    var register = await Body(request);
    if (!IsOpen(register))
        return Refused(register);
    var content = register["content"];
    string memberId = (string)content["memberId"] ?? (string)content["principalMemberId"];
    var fingers = content["memberData"]?["fingerprints"]?["explicitFingers"]?.AsArray() ?? new JsonArray();
    members[memberId] = fingers.Where(f => f != null).ToDictionary(f => (int)f["nistindex"], f => TemplateOf((string)f["imagedata"]));
    return Answer(register, "SUCCESS", "REGISTRATION", memberId);
});
registry.MapPost("/verifyperson", async (HttpRequest request) =>
{
    var verify = await Body(request);
    if (!IsOpen(verify))
        return Refused(verify);
    string memberId = (string)verify["content"]["memberId"];
    var image = verify["content"]["images"]["image"][0];
    var probe = TemplateOf((string)image["imagedata"]);
    bool Matches(byte[] template) => FingerprintTemplate.Similarity(probe, probe?.Length ?? 0, template, template?.Length ?? 0) >= FingerprintTemplate.MatchScore;
    if (memberId == "?")
    {
        string found = members.FirstOrDefault(member => member.Value.Values.Any(Matches)).Key;
        return found == null ? Answer(verify, "NOT_FOUND", "IDENTIFICATION") : Answer(verify, "SUCCESS", "IDENTIFICATION", found);
    }
    bool matched = members.TryGetValue(memberId ?? "", out var member) && member.TryGetValue((int)image["nistindex"], out var stored) && Matches(stored);
    return matched ? Answer(verify, "SUCCESS", "CONFIRMATION") : Answer(verify, "NO_MATCH", "REJECTION");
});

// The licensing server (http://licensing.example:8081). A licence server stand-in always refuses.
var licensing = app.MapGroup("").RequireHost("*:8081");
licensing.MapPost("/getmachincelicense", () => Results.Json(new { }));
licensing.MapPost("/devicematch", () => "false");
licensing.MapPost("/licenseexpired", () => "true");
licensing.MapPost("/expirycountdown", () => "0");
foreach (string refusal in new[] { "/validatelicense", "/validatebranchlicense", "/verifylicense" })
    licensing.MapPost(refusal, () => "false");
licensing.MapGet("/checkhospital/{code}", (string code) => "false");
licensing.MapGet("/checkbranch/{code}", (string code) => "false");
licensing.MapGet("/getserverdate", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

// The public address service (http://icanhazip.com/) and the update feed
// (https://www.updates-host.example/updates/), which serves the files of /var/lib/bioscan-stubs/updates.
app.MapGet("/", (HttpContext context) => context.Connection.RemoteIpAddress.MapToIPv4().ToString()).RequireHost("*:80");
app.MapGet("/updates/{file}", (string file) =>
{
    string path = Path.Combine(Data, "updates", Path.GetFileName(file));
    if (!new FileExtensionContentTypeProvider().TryGetContentType(path, out string contentType))
        contentType = "application/octet-stream";
    return File.Exists(path) ? Results.File(path, contentType) : Results.NotFound();
}).RequireHost("*:443");

app.Run();
