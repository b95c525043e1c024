// Replacement for the maker's privacy-policy service: {"privacy": text} for an app key, from texts/<key>.txt; usage: PrivacyServer PORT.
var builder = WebApplication.CreateBuilder();
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();
app.Urls.Add("http://127.0.0.1:" + args[0]);
string folder = Path.Combine(AppContext.BaseDirectory, "texts");

IResult Policy(string key)
{
    string file = Path.Combine(folder, Path.GetFileName(key) + ".txt");
    return File.Exists(file) ? Results.Json(new { privacy = File.ReadAllText(file) }) : Results.NotFound();
}

app.MapGet("/api/privacy/{key}/", Policy);
app.MapGet("/privacy_text.php/{key}/", Policy);
app.Run();
