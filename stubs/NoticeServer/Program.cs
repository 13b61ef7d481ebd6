// Stand-in of the game's server (notice.example), for its two data-transfer calls only: it keeps
// the saved names in memory, under codes that cannot be guessed. It listens where --urls says, on
// loopback, over HTTPS with a certificate for notice.example that it makes at start and writes to
// notice.example.crt in the current folder, for the game's side to trust.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

var request = new CertificateRequest("CN=notice.example", RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
var names = new SubjectAlternativeNameBuilder();
names.AddDnsName("notice.example");
request.CertificateExtensions.Add(names.Build());
var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
File.WriteAllText("notice.example.crt", certificate.ExportCertificatePem());

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureHttpsDefaults(https => https.ServerCertificate = certificate));
var app = builder.Build();
var savedData = new ConcurrentDictionary<string, (string name, DateTime date)>();

app.MapGet("/dataTransfer_add", (string name = "") =>
{
    string code = RandomNumberGenerator.GetString("ABCDEFGHJKLMNPQRSTUVWXYZ23456789", 12);
    savedData[code] = (name, DateTime.Now);
    return Results.Json(new { title = "换机号码发行完毕", text = "你的换机号码是\n" + code + "\n请在新手机上输入。", code });
});

app.MapGet("/dataTransfer_get", (string code = "") =>
    savedData.TryGetValue(code, out var data)
        ? Results.Json(new { name = data.name, date_text = data.date.ToString("yyyy/MM/dd HH:mm") + " 保存" })
        : Results.NotFound());

app.Run();
