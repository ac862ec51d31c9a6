using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using MelsaTra.Client.Components.Form.Views.Dialogs;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Contracts.Models.Form;
using MelsaTra.Contracts.Models.Integration;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Integrations.ViewModels.Tabs;

public sealed partial class IntegrationFieldTabViewModel(
    [NotNull] IDialogService dialogService,
    [NotNull] IIntegrationApiService integrationApiService,
    [NotNull] IStringLocalizer<IntegrationFieldTabViewModel> localizer)
    : ViewModelBase
{
    private readonly IDialogService _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
    private readonly IIntegrationApiService _integrationApiService = integrationApiService ?? throw new ArgumentNullException(nameof(integrationApiService));
    
    [ObservableProperty]
    private IntegrationModel? _integration;
    
    /// <summary>
    /// Checks if the integration has no fields.
    /// </summary>
    public bool HasNoData => !Integration.Fields.Any();
 
    /// <summary>
    /// Checks if the data is being loaded.
    /// </summary>
    public bool IsLoading => Integration == null;

    /// <summary>
    /// Return an instance of the string localiser.
    /// </summary>
    public IStringLocalizer Localizer { get; } = localizer ?? throw new ArgumentNullException(nameof(localizer));

    /// <summary>
    /// This will open a new modal form with an empty form
    /// allowing form submission and validation logic.
    /// </summary>
    [RelayCommand]
    private async Task ShowAddFieldDialog()
    {
        var parameters = new DialogParameters<UpsertField>
        {
            { c => c.Field, new FieldModel() }
        };

        var dialog = await _dialogService.ShowAsync<UpsertField>(
            Localizer.GetString("Create Field"), parameters);
        
        var result = await dialog.Result;
        if (result is {Canceled: true})
        {
            return;
        }
        
        // Reached when the dialog was not cancelled, including a null result, so the cast must not
        // be trusted to give a field.
        Integration.Fields.Add(((FieldModel?) result?.Data)!);
        // The field is added locally first, and the update sends the whole integration rather than
        // the single field.
        await _integrationApiService.Update(Integration);
    }

    /// <summary>
    /// Invoke the modal with populated field values 
    /// allowing the user to modify the field.
    /// </summary>
    [RelayCommand]
    private async Task ShowEditFieldDialog(FieldModel field)
    {
        // A clone is passed so edits made in the dialog leave the listed field untouched if the
        // user cancels.
        var parameters = new DialogParameters<UpsertField>
        {
            { c => c.Field, field.Clone() }
        };

        var dialog = await _dialogService.ShowAsync<UpsertField>(
            Localizer.GetString("Update Field"),  parameters);
        
        var result = await dialog.Result;
        if (result is {Canceled: true})
        {
            return;
        }

        // Fields are matched by reference, so only the edited field is replaced with the dialog
        // result, even when another field shares its label.
        Integration.Fields = Integration.Fields
            .Select(x => x == field
                ? (FieldModel?) result?.Data!
                : x)
            .ToList();
        
        await _integrationApiService.Update(Integration);
    }
    
    /// <summary>
    /// Provides delete functionality for a specific field
    /// </summary>
    [RelayCommand]
    private async Task OnDeleteField(FieldModel field)
    {
        if (field is null)
        {
            throw new ArgumentNullException(nameof(field));
        }

        // Message box returns true for the yes button; false or null from cancel or dismissal
        // leaves the field in place.
        var result = await _dialogService.ShowMessageBox(
            title: Localizer.GetString("Delete {0} Field", field.Label),
            message: Localizer.GetString("Are you sure you would like to delete this field?"),
            yesText: Localizer.GetString("Delete"),
            cancelText: Localizer.GetString("Cancel"));
        
        if (result is true)
        {
            // Removal uses the list's equality for the model, so the passed field must match an
            // entry for anything to be removed.
            Integration.Fields.Remove(field);
            await _integrationApiService.Update(Integration);
        }
    }
}
