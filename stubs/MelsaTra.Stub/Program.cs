// Stand-in for the MelsaTra API (kept in memory) and for the sign-in provider (a plain OIDC
// provider that signs in one local administrator). It also hosts the client, so one start serves
// everything at the address in Properties/launchSettings.json.
using MelsaTra.Stub;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();

app.UseBlazorFrameworkFiles();
app.UseStaticFiles();

// Every API request carries the bearer token the client got at sign-in.
app.Use(async (context, next) =>
{
    var authorization = context.Request.Headers.Authorization.ToString();
    if (context.Request.Path.StartsWithSegments("/api") && !authorization.StartsWith("Bearer ", StringComparison.Ordinal))
    {
        context.Response.StatusCode = StatusCodes.Status401Unauthorized;
        return;
    }
    await next();
});

var data = new StubData();
app.MapSignIn();
app.MapIntegrations(data);
app.MapResources(data);

app.MapFallbackToFile("index.html");
app.Run();
