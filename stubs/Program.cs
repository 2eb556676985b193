// Stand-in for the POS server, which can't be had here: a plain host that answers the routes the
// library calls (login, getPayments, guests/userWallets) from a JSON data file. It has none of the
// server's loyalty logic. Settings come from the command line:
//   --urls http://127.0.0.1:7001 --login NAME --password SECRET --data data.json
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var config = app.Configuration;
var data = JsonNode.Parse(File.ReadAllText(config["data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json")));
var tokens = new ConcurrentDictionary<string, bool>();

app.MapGet("api/v2/getAccessToken", (string userName, string password) =>
{
    if (userName != config["login"] || password != config["password"])
        return Results.Text("Wrong user name or password", statusCode: 401);
    var token = Guid.NewGuid().ToString();
    tokens[token] = true;
    return Results.Json(token);
});

// Answers the data file's entry under section for the key read from the body, once the token is checked.
IResult Lookup(HttpRequest request, string section, JsonElement body, Func<JsonElement, string> key)
{
    if (!tokens.ContainsKey(request.Headers["AccessToken"].ToString()))
        return Results.Json(new { errorMessage = "Access token is missing or unknown" }, statusCode: 401);
    var id = key(body);
    var entry = data?[section]?[id];
    return entry == null
        ? Results.Json(new { errorMessage = $"'{id}' was not found in {section}" }, statusCode: 404)
        : Results.Text(entry.ToJsonString(), "application/json");
}

app.MapPost("api/v2/getPayments", (HttpRequest request, JsonElement body) =>
    Lookup(request, "orders", body, b => b.GetProperty("orderId").GetString()));

app.MapPost("api/v2/guests/userWallets", (HttpRequest request, JsonElement body) =>
    Lookup(request, "guests", body, b => b.GetProperty("request").GetProperty("data").GetProperty("credential").GetString()));

app.Run(config["urls"] ?? "http://localhost:7001");
