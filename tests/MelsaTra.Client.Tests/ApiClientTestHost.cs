using System.Net;
using MelsaTra.Client.Services.Api.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Http;
using MudBlazor;
using MudBlazor.Services;

namespace MelsaTra.Client.Tests;

/// <summary>
/// The API services as AddApiServices joins them, with a handler that stands in for the server
/// (it records each request and answers every one with the same body) and stand-ins for what a
/// browser host gives: the token provider and the navigation manager.
/// </summary>
public sealed class ApiClientTestHost : IDisposable
{
    public const string BaseUrl = "http://api.test/";

    private readonly ServiceProvider _provider;

    public ApiClientTestHost(string answer = "{}", bool signedIn = true)
    {
        Server = new RecordingHandler(answer);
        var services = new ServiceCollection();
        services.AddMudServices();
        services.AddLocalization();
        services.AddSingleton<IAccessTokenProvider>(new TokenProvider(signedIn));
        services.AddSingleton<NavigationManager>(Navigation);
        services.AddApiServices(options =>
        {
            options.BaseUrl = BaseUrl;
            options.Scope = "api";
        });
        services.ConfigureAll<HttpClientFactoryOptions>(o => o.HttpMessageHandlerBuilderActions.Add(b => b.PrimaryHandler = Server));
        _provider = services.BuildServiceProvider();
    }

    public RecordingHandler Server { get; }

    public TestNavigationManager Navigation { get; } = new();

    public ISnackbar Snackbar => Get<ISnackbar>();

    public T Get<T>() where T : notnull => _provider.GetRequiredService<T>();

    public void Dispose() => _provider.Dispose();

    public record Request(string Method, string Url, string Body, string? Authorization);

    public sealed class RecordingHandler(string answer) : HttpMessageHandler
    {
        public List<Request> Requests { get; } = [];

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var body = request.Content is null ? "" : await request.Content.ReadAsStringAsync(cancellationToken);
            Requests.Add(new Request(request.Method.Method, request.RequestUri!.PathAndQuery, body, request.Headers.Authorization?.ToString()));
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(answer) };
        }
    }

    /// <summary>
    /// Signed in, it gives a token; signed out, it asks for the sign-in page as the browser's
    /// provider does.
    /// </summary>
    private sealed class TokenProvider(bool signedIn) : IAccessTokenProvider
    {
        public ValueTask<AccessTokenResult> RequestAccessToken() => RequestAccessToken(new AccessTokenRequestOptions());

        public ValueTask<AccessTokenResult> RequestAccessToken(AccessTokenRequestOptions options) => ValueTask.FromResult(signedIn
            ? new AccessTokenResult(AccessTokenResultStatus.Success, new AccessToken { Value = "token", Expires = DateTimeOffset.Now.AddHours(1) }, null, null)
            : new AccessTokenResult(AccessTokenResultStatus.RequiresRedirect, null!, "authentication/login",
                new InteractiveRequestOptions { Interaction = InteractionType.GetToken, ReturnUrl = "http://localhost/" }));
    }

    public sealed class TestNavigationManager : NavigationManager
    {
        public TestNavigationManager() => Initialize("http://localhost/", "http://localhost/");

        protected override void NavigateToCore(string uri, NavigationOptions options) => Uri = ToAbsoluteUri(uri).ToString();
    }
}
