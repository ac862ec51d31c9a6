/*
 * Edits a single integration in a MudBlazor form, validates it, then creates or updates it through
 * the integration API and raises OnFormSaved with the saved id. The constructor resolves the
 * validator, localizer and API service and rejects null arguments. Integration and Form are
 * bindable properties and must both be set before the save command runs, because OnSave
 * dereferences them without null checks. A cancel button is offered only when a CancelCommand has
 * been supplied.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.Services.Shared;
using MelsaTra.Client.Core.Validation;
using MelsaTra.Client.Integrations.Interfaces;
using MelsaTra.Client.Integrations.Validators;
using MelsaTra.Contracts.Models.Integration;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Integrations.ViewModels.Components;

public sealed partial class IntegrationFormViewModel : ViewModelBase, IIntegrationFormViewModel{
    public IValidatorDecorator Validator { get; }
    public IStringLocalizer Localizer { get; }

    public event Action<Guid> OnFormSaved;
    private readonly IIntegrationApiService _integrationApiService;

    // ------------------------------------------------------------------------

    public IntegrationFormViewModel(
        [NotNull] IStringLocalizer<IntegrationFormViewModel> localizer,
        [NotNull] IIntegrationApiService integrationApiService,
        [NotNull] IValidatorFactory validatorFactory
        ){
        if (validatorFactory == null){
            throw new ArgumentNullException(nameof(validatorFactory));
        }

        // The validator is resolved once per view model for IntegrationModel and exposed publicly;
        // OnSave relies on Form.Validate rather than calling it directly.
        Validator = validatorFactory.GetValidator<IntegrationValidator, IntegrationModel>();
        Localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        _integrationApiService = integrationApiService ?? throw new ArgumentNullException(nameof(integrationApiService));
    }

    // ------------------------------------------------------------------------

    [ObservableProperty]
    private IntegrationModel _integration;

    // ------------------------------------------------------------------------

    #region [Cancel]

    [ObservableProperty]
    private IRelayCommand _cancelCommand;

    public bool HasCancelButton => CancelCommand != null;

    #endregion

    // ------------------------------------------------------------------------

    #region [Save]

    [ObservableProperty]
    private MudForm _form;

    public bool HasIntegration => Integration != null;

    [RelayCommand]
    private async Task OnSave(){
        // Validation is awaited first so that Form.IsValid reflects the current input; invalid
        // input returns here without any API call.
        await Form.Validate();
        if (!Form.IsValid){
            return;
        }

        // IsNew chooses Create or Update, and a new record's id comes from the Create result
        // rather than from Integration.Id.
        if (Integration.IsNew){
            Contracts.Services.Wrapper.IResult<Guid> result = await _integrationApiService.Create(Integration);
            // On failure no event is raised and no message is shown here, so the form simply stays
            // open.
            if (result.Succeeded){
                OnFormSaved?.Invoke(result.Data);
            }
        } else{
            Contracts.Services.Wrapper.IResult result = await _integrationApiService.Update(Integration);
            if (result.Succeeded){
                OnFormSaved?.Invoke(Integration.Id);
            }
        }
    }

    #endregion
}
