/*
 * Backs a dialog that adds an integration, either by filling in a new form or by importing one.
 * OnInitialized builds both child forms through the model factory. It gives them the same cancel
 * command and the same close handler, so whichever form finishes closes the dialog with that
 * integration's id as the result. DialogInstance must be assigned before any of these commands or
 * events fire.
 */
using System.Diagnostics.CodeAnalysis;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.Services.Shared;
using MelsaTra.Client.Integrations.Enums;
using MelsaTra.Client.Integrations.Interfaces;
using MelsaTra.Client.Integrations.ViewModels.Components;
using MelsaTra.Client.Settings.ViewModels.Components;
using MelsaTra.Contracts.Models.Integration;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Integrations.ViewModels.Dialogs;

public partial class AddIntegrationDialogViewModel : ViewModelBase
{
    private readonly IModelFactory _modelFactory;
    private readonly IStringLocalizer _localizer;

    [ObservableProperty]
    private IIntegrationFormViewModel _integrationForm;

    [ObservableProperty]
    private IIntegrationImportFormViewModel _importForm;

    [ObservableProperty]
    private MudDialogInstance _dialogInstance;

    [ObservableProperty]
    private IntegrationAddType _addType;

    public AddIntegrationDialogViewModel(
        [NotNull] IModelFactory modelFactory,
        [NotNull] IStringLocalizer<AddIntegrationDialogViewModel> localizer)
    {
        _localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        _modelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));
    }

    public override void OnInitialized()
    {
        ImportForm = _modelFactory.Create<IIntegrationImportFormViewModel, IntegrationImportFormViewModel>();
        // CancelCommand is generated from OnCancel, so cancelling either form cancels the whole
        // dialog.
        ImportForm.CancelCommand = CancelCommand;
        ImportForm.OnImportComplete += CloseDialog;

        IntegrationForm = _modelFactory.Create<IIntegrationFormViewModel, IntegrationFormViewModel>();
        IntegrationForm.CancelCommand = CancelCommand;
        IntegrationForm.OnFormSaved += CloseDialog;
        // A fresh, empty model makes the form start blank rather than editing an existing
        // integration.
        IntegrationForm.Integration = new IntegrationModel();
    }

    [RelayCommand]
    private void OnCancel()
    {
        DialogInstance.Cancel();
    }

    private void CloseDialog(Guid integrationId)
    {
        // The id becomes the dialog's result, so the caller learns which integration was saved or
        // imported.
        DialogInstance.Close(integrationId);
    }

    protected override void Dispose(bool disposing)
    {
        // Relies on OnInitialized having created both forms; it detaches the handlers added there.
        IntegrationForm.OnFormSaved -= CloseDialog;
        ImportForm.OnImportComplete -= CloseDialog;
    }
}
