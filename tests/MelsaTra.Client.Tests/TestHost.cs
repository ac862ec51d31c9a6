using System.Net;
using System.Net.Http.Json;
using Bunit;
using Bunit.Rendering;
using MelsaTra.Client.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Http;
using MudBlazor;

namespace MelsaTra.Client.Tests;

/// <summary>
/// The program's own registration, with a test handler standing in for the server and a fixed
/// access token standing in for sign-in.
/// </summary>
public abstract class ClientTest : BunitContext, IAsyncLifetime
{
    protected ClientTest()
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        DefaultWaitTimeout = TimeSpan.FromSeconds(10);
        Services.AddClientServices(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["WebApi:BaseUrl"] = "http://api.test/",
            ["WebApi:Scope"] = "api",
            ["Oidc:Authority"] = "http://id.test/",
            ["Oidc:ClientId"] = "client",
            ["BlobStorage:IconsUrl"] = "http://blob.test/icons"
        }).Build());
        Services.AddSingleton<IAccessTokenProvider>(Tokens);
        Services.ConfigureAll<HttpClientFactoryOptions>(o => o.HttpMessageHandlerBuilderActions.Add(b => b.PrimaryHandler = Server));
    }

    protected FakeServer Server { get; } = new();

    protected TokenStandIn Tokens { get; } = new();

    // MudBlazor's services dispose only asynchronously, which xunit 2 offers through IAsyncLifetime.
    Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

    Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

    protected T Get<T>() where T : notnull => Services.GetRequiredService<T>();

    protected IEnumerable<string?> Notices => Get<ISnackbar>().ShownSnackbars.Select(s => s.Message);

    /// <summary>
    /// Renders the popover and dialog providers that the layout holds, then the content.
    /// </summary>
    protected IRenderedComponent<ContainerFragment> RenderWithProviders(RenderFragment? content = null) => Render(b =>
    {
        b.OpenComponent<MudPopoverProvider>(0);
        b.CloseComponent();
        b.OpenComponent<MudDialogProvider>(1);
        b.CloseComponent();
        b.AddContent(2, content);
    });

    protected static RenderFragment Component<T>(params (string Name, object? Value)[] parameters) where T : IComponent => b =>
    {
        b.OpenComponent<T>(0);
        foreach (var (name, value) in parameters) b.AddComponentParameter(1, name, value);
        b.CloseComponent();
    };

    protected static void Click<T>(IRenderedComponent<T> cut, string text) where T : IComponent =>
        cut.FindAll("button").Single(b => b.TextContent.Trim() == text).Click();
}

/// <summary>
/// Records each request and answers with Answer's value as JSON, or with a bare status code.
/// </summary>
public sealed class FakeServer : HttpMessageHandler
{
    private readonly List<(string Method, string Uri, string Body, string? Auth)> _requests = [];

    public Func<HttpRequestMessage, object?> Answer { get; set; } = _ => null;

    public IReadOnlyList<(string Method, string Uri, string Body, string? Auth)> Requests
    {
        get { lock (_requests) return _requests.ToList(); }
    }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken token)
    {
        await Task.Yield();
        var body = request.Content is null ? "" : await request.Content.ReadAsStringAsync(token);
        lock (_requests) _requests.Add((request.Method.Method, request.RequestUri!.PathAndQuery, body, request.Headers.Authorization?.ToString()));
        var answer = Answer(request);
        return answer is HttpStatusCode status
            ? new HttpResponseMessage(status)
            : new HttpResponseMessage(HttpStatusCode.OK) { Content = JsonContent.Create(answer) };
    }
}

/// <summary>
/// Signed in, it gives a token; signed out, it asks for the sign-in page as the browser's provider
/// does.
/// </summary>
public sealed class TokenStandIn : IAccessTokenProvider
{
    public bool SignedIn { get; set; } = true;

    public ValueTask<AccessTokenResult> RequestAccessToken() => RequestAccessToken(new AccessTokenRequestOptions());

    public ValueTask<AccessTokenResult> RequestAccessToken(AccessTokenRequestOptions options) => ValueTask.FromResult(SignedIn
        ? new AccessTokenResult(AccessTokenResultStatus.Success, new AccessToken { Value = "token", Expires = DateTimeOffset.Now.AddHours(1) }, null, null)
        : new AccessTokenResult(AccessTokenResultStatus.RequiresRedirect, null!, "authentication/login",
            new InteractiveRequestOptions { Interaction = InteractionType.GetToken, ReturnUrl = "http://localhost/" }));
}

/// <summary>
/// Answers dialogs at once: a component dialog with Answer, a message box with Yes.
/// </summary>
public sealed class DialogStandIn : DialogService, IDialogService
{
    public Func<DialogParameters, DialogResult> Answer { get; set; } = _ => DialogResult.Cancel();

    public bool? Yes { get; set; }

    public List<string?> Titles { get; } = [];

    Task<IDialogReference> IDialogService.ShowAsync<T>(string? title, DialogParameters parameters)
    {
        Titles.Add(title);
        var reference = new DialogReference(Guid.NewGuid(), this);
        reference.Dismiss(Answer(parameters));
        return Task.FromResult<IDialogReference>(reference);
    }

    Task<bool?> IDialogService.ShowMessageBox(string? title, string message, string yesText,
        string? noText, string? cancelText, DialogOptions? options)
    {
        Titles.Add(title);
        return Task.FromResult(Yes);
    }
}
