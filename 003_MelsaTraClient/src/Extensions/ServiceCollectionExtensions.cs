/*
 * Registers the client's services in one call: MudBlazor and localization, the API clients bound
 * to the WebApi section, OIDC sign-in with the API's scope, two authorization policies, blob
 * storage options, shared services and the view models. Program.cs calls it once before building
 * the host, and ViewBase's injected view models are resolved from what is registered here.
 */
using MelsaTra.Client.Components.Form.ViewModels.Dialogs;
using MelsaTra.Client.Core.Services.Shared;
using MelsaTra.Client.Integrations.ViewModels.Components;
using MelsaTra.Client.Integrations.ViewModels.Dialogs;
using MelsaTra.Client.Integrations.ViewModels.Pages;
using MelsaTra.Client.Integrations.ViewModels.Tabs;
using MelsaTra.Client.Publishes.ViewModels;
using MelsaTra.Client.Services.Api.Extensions;
using MelsaTra.Client.Services.Options;
using MelsaTra.Client.Workflow.ViewModels;
using MelsaTra.Contracts.Services.DateTime;
using MelsaTra.Contracts.Services.Json;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;

namespace MelsaTra.Client.Extensions;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Everything the client's views need, joined as the program runs them.
    /// </summary>
    public static IServiceCollection AddClientServices(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddMudServices();
        // No resource files: every text is its own key.
        services.AddLocalization();

        services.AddApiServices(options => configuration.GetSection("WebApi").Bind(options));
        // The API's scope is asked for at sign-in, so the token the API clients carry is that one.
        services.AddOidcAuthentication(options =>
        {
            configuration.Bind("Oidc", options.ProviderOptions);
            // Reads WebApi:Scope directly, and the ! only quiets the nullable check, so the key
            // must be present in configuration.
            options.ProviderOptions.DefaultScopes.Add(configuration["WebApi:Scope"]!);
            // Roles come from claims of type role, which is what RequireRole in the Administrator
            // policy checks.
            options.UserOptions.RoleClaim = "role";
        });
        services.AddAuthorizationCore(options =>
        {
            options.AddPolicy("Administrator", policy => policy.RequireRole("Administrator"));
            // Passes only when the user has no claim of type company, whatever that claim's value.
            options.AddPolicy("NotRelatedToCompany", policy =>
                policy.RequireAssertion(context => !context.User.HasClaim(claim => claim.Type == "company")));
        });
        // IntegrationCardViewModel reads IconsUrl from these options through IOptions.
        services.Configure<BlobStorageOptions>(configuration.GetSection("BlobStorage"));

        // In a WebAssembly client a scope lasts as long as the app, so each of these acts as one
        // shared instance.
        services.AddScoped<IModelFactory, ModelFactory>();
        services.AddScoped<IValidatorFactory, ValidatorFactory>();
        services.AddScoped<INavigationManager, NavigationService>();
        services.AddScoped<IFileService, FileService>();
        services.AddScoped<IJsonService, JsonService>();
        services.AddScoped<IDateTimeService, DateTimeService>();

        // Transient, so every view injecting one gets its own instance, which ViewBase disposes
        // along with the view.
        services.AddTransient<IntegrationButtonViewModel>();
        services.AddTransient<AddIntegrationDialogViewModel>();
        services.AddTransient<UploadIconDialogViewModel>();
        services.AddTransient<IntegrationListPageViewModel>();
        services.AddTransient<IntegrationDetailPageViewModel>();
        services.AddTransient<IntegrationDetailTabViewModel>();
        services.AddTransient<IntegrationFieldTabViewModel>();
        services.AddTransient<UpsertFieldViewModel>();
        services.AddTransient<WorkflowListTabViewModel>();
        services.AddTransient<PublishListTabViewModel>();

        return services;
    }
}
