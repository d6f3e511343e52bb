// Stand-in for the app's backend server, which this project does not hold. It answers every gRPC call
// the client makes (over gRPC-Web) from an in-memory store, answers the catalogue site's XML API from
// Data/catalogue.json, and serves the client's files, on https://127.0.0.1 only (see BackendApp.cs).
// Start: dotnet run --project stubs/Pelratia.Backend
using Pelratia.Backend;

var app = BackendApp.Create(args, useKestrel: true);
Console.WriteLine($"Pelratia backend stand-in: https://127.0.0.1:{app.Services.GetRequiredService<BackendSettings>().Port}/");
app.Run();
