// Stand-in for the sign-in provider: a plain OIDC authorization-code provider that signs in one
// fixed local administrator without asking anything. Its tokens are not signed.
using System.Collections.Concurrent;
using System.Text;
using System.Text.Json;

namespace MelsaTra.Stub;

public static class SignInEndpoints
{
    private const string UserId = "local-admin";
    private const string UserName = "Local Administrator";
    private const string UserRole = "Administrator";

    private record PendingCode(string ClientId, string? Nonce, string Scope);

    private static readonly ConcurrentDictionary<string, PendingCode> Codes = new();

    public static void MapSignIn(this WebApplication app)
    {
        app.MapGet("/.well-known/openid-configuration", (HttpRequest request) =>
        {
            var issuer = Issuer(request);
            return Results.Json(new Dictionary<string, object>
            {
                ["issuer"] = issuer,
                ["authorization_endpoint"] = issuer + "connect/authorize",
                ["token_endpoint"] = issuer + "connect/token",
                ["userinfo_endpoint"] = issuer + "connect/userinfo",
                ["end_session_endpoint"] = issuer + "connect/endsession",
                ["jwks_uri"] = issuer + ".well-known/jwks",
                ["response_types_supported"] = new[] { "code" },
                ["subject_types_supported"] = new[] { "public" },
                ["id_token_signing_alg_values_supported"] = new[] { "RS256" },
                ["code_challenge_methods_supported"] = new[] { "S256" }
            });
        });

        // Unlike a real OIDC provider, which publishes here the keys that verify its RS256 ID
        // tokens, this stub serves an empty key set, and Jwt puts the text "unsigned" where the
        // signature goes.
        app.MapGet("/.well-known/jwks", () => Results.Json(new { keys = Array.Empty<object>() }));

        // Signs the local administrator in at once and sends the browser back with a fresh code.
        app.MapGet("/connect/authorize", (string client_id, string redirect_uri, string? state, string? nonce, string? scope, string? response_mode) =>
        {
            var code = Guid.NewGuid().ToString("N");
            Codes[code] = new PendingCode(client_id, nonce, scope ?? "openid");
            var separator = response_mode == "fragment" ? "#" : redirect_uri.Contains('?') ? "&" : "?";
            return Results.Redirect($"{redirect_uri}{separator}code={code}&state={Uri.EscapeDataString(state ?? string.Empty)}");
        });

        // A real provider checks the redirect_uri, the client and the PKCE code_verifier against
        // the code. This stub only checks that the code was issued and not yet used, and its codes
        // never expire.
        app.MapPost("/connect/token", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            if (!Codes.TryRemove(form["code"].ToString(), out var pending))
            {
                return Results.BadRequest(new { error = "invalid_grant" });
            }
            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var claims = new Dictionary<string, object>
            {
                ["iss"] = Issuer(request),
                ["aud"] = pending.ClientId,
                ["sub"] = UserId,
                ["name"] = UserName,
                ["role"] = UserRole,
                ["iat"] = now,
                ["exp"] = now + 3600
            };
            if (pending.Nonce is not null) claims["nonce"] = pending.Nonce;
            return Results.Json(new Dictionary<string, object>
            {
                ["access_token"] = Guid.NewGuid().ToString("N"),
                ["id_token"] = Jwt(claims),
                ["token_type"] = "Bearer",
                ["expires_in"] = 3600,
                ["scope"] = pending.Scope
            });
        });

        app.MapGet("/connect/userinfo", () => Results.Json(new { sub = UserId, name = UserName, role = UserRole }));

        app.MapGet("/connect/endsession", (string? post_logout_redirect_uri, string? state) =>
            Results.Redirect(post_logout_redirect_uri is null ? "/" : $"{post_logout_redirect_uri}?state={Uri.EscapeDataString(state ?? string.Empty)}"));
    }

    private static string Issuer(HttpRequest request) => $"{request.Scheme}://{request.Host}/";

    private static string Jwt(Dictionary<string, object> claims) =>
        $"{Base64Url(new { alg = "RS256", typ = "JWT" })}.{Base64Url(claims)}.{Base64Url("unsigned")}";

    private static string Base64Url(object value) =>
        Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(value)))
            .TrimEnd('=').Replace('+', '-').Replace('/', '_');
}
