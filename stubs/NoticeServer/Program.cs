// Stand-in of the game's server (notice.example), for its two data-transfer calls only: it keeps
// the saved names in memory, under codes that cannot be guessed. The game reaches it through the
// proxy setting (http_proxy); it listens where --urls says, on loopback.
using System.Collections.Concurrent;
using System.Security.Cryptography;

var app = WebApplication.CreateBuilder(args).Build();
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
