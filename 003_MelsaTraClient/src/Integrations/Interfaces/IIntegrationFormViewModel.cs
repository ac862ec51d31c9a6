/*
 * Contract for an integration form: an async save command, a settable cancel command, flags for
 * whether an integration and a cancel button are present, a nullable MudForm and a validator, with
 * OnFormSaved passing a Guid.
 */
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.Validation;
using MelsaTra.Contracts.Models.Integration;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Integrations.Interfaces;

public interface IIntegrationFormViewModel : IViewModel
{
    IntegrationModel Integration { get; set; } 
    event Action<Guid> OnFormSaved;
    IRelayCommand CancelCommand { get; set; }
    IAsyncRelayCommand SaveCommand { get; }
    bool HasCancelButton { get; }
    bool HasIntegration { get; }
    IStringLocalizer Localizer { get; }
    MudForm? Form { get; set; }
    IValidatorDecorator Validator { get; }
}
