using MelsaTra.Client.Components.Example;
using MelsaTra.Client.Components.Form.ViewModels.Dialogs;
using MelsaTra.Client.Core.Services.Shared;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using MudBlazor.Services;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");

// What the components inject: MudBlazor's services, localizers, and the field dialog's view model.
builder.Services.AddMudServices();
builder.Services.AddLocalization();
builder.Services.AddScoped<IValidatorFactory, ValidatorFactory>();
builder.Services.AddTransient<UpsertFieldViewModel>();
builder.Services.AddTransient<ExampleActionListViewModel>();

await builder.Build().RunAsync();
