/*
 * Registers the client-side API layer. It builds the web API options from the caller's delegate,
 * then registers the token handler and the open-generic model events. It then adds one typed
 * HttpClient per API service, each pointed at the same base address and sent through the token
 * handler. AddApiServices has to run at startup, before any of these services or the handler is
 * resolved.
 */
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.Options;
using MelsaTra.Client.Services.Api.Authorization;
using MelsaTra.Client.Services.Api.Services;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Options;

namespace MelsaTra.Client.Services.Api.Extensions;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddApiServices(this IServiceCollection services, Action<WebApiOptions> action)
    {
        // A local copy is filled now because the base address is needed at registration time,
        // before IOptions<WebApiOptions> can be resolved. The delegate therefore runs twice: once
        // here and again when the options are first built.
        var options = new WebApiOptions();

        action.Invoke(options);

        services.Configure(action);

        // Registered as transient because the HTTP client factory builds a fresh handler for each
        // client pipeline; AddHttpMessageHandler below resolves it from this registration.
        services.AddTransient<WebApiAuthorizationMessageHandler>();

        // Gives one IModelEvents<T> per scope for each model type, shared by every consumer of
        // that model type within the scope.
        services.AddScoped(typeof(IModelEvents<>), typeof(ModelEvents<>));

        services.AddSecureHttpClient<IWorkflowApiService, WorkflowApiService>(options.BaseUrl);

        services.AddSecureHttpClient<IInstanceApiService, InstanceApiService>(options.BaseUrl);

        services.AddSecureHttpClient<ITriggerApiService, TriggerApiService>(options.BaseUrl);

        services.AddSecureHttpClient<IWorkflowDiagramApiService, WorkflowDiagramApiService>(options.BaseUrl);

        services.AddSecureHttpClient<ISessionApiService, SessionApiService>(options.BaseUrl);

        services.AddSecureHttpClient<IIntegrationApiService, IntegrationApiService>(options.BaseUrl);

        services.AddSecureHttpClient<IFileUploadApiService, FileUploadApiService>(options.BaseUrl);

        services.AddSecureHttpClient<ITriggerTypeApiService, TriggerTypeApiService>(options.BaseUrl);

        services.AddSecureHttpClient<IUserApiService, UserApiService>(options.BaseUrl);

        services.AddSecureHttpClient<IProfileApiService, ProfileApiService>(options.BaseUrl);

        services.AddSecureHttpClient<IPublishApiService, PublishApiService>(options.BaseUrl);

        services.AddSecureHttpClient<INotificationApiService, NotificationsApiService>(options.BaseUrl);

        services.AddSecureHttpClient<INotificationSubscriptionApiService, NotificationSubscriptionApiService>(options.BaseUrl);

        services.AddSecureHttpClient<ICompanyApiService, CompanyApiService>(options.BaseUrl);
        
        return services;
    }

    public static IServiceCollection AddSecureHttpClient<TClient, TImplementation>(this IServiceCollection services,
        string baseApiUrl)
        where TClient : class
        where TImplementation : class, TClient
    {
        services.AddHttpClient<TClient, TImplementation>(client =>
                client.BaseAddress = new Uri(baseApiUrl))
            .AddHttpMessageHandler<WebApiAuthorizationMessageHandler>();

        return services;
    }
}
