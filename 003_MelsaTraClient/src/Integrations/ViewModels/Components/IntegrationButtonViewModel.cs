/*
 * Opens the add-integration dialog and, when the user confirms it, navigates to the detail page of
 * the integration the dialog returns. The dialog has to hand back the integration's id as its
 * result data.
 */
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.Services.Shared;
using MelsaTra.Client.Integrations.Views.Dialogs;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;
using MudBlazor;
using MelsaTra.Client.Core.Routes;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace MelsaTra.Client.Integrations.ViewModels.Components;

public sealed partial class IntegrationButtonViewModel : ViewModelBase
{
    private readonly IDialogService _dialogService;
    private readonly INavigationManager _navigationManager;

    public IntegrationButtonViewModel(
        [NotNull] IStringLocalizer<IntegrationButtonViewModel> localizer,
        [NotNull] INavigationManager navigationManager,
        [NotNull] IDialogService dialogService)
    {
        _navigationManager = navigationManager ?? throw new ArgumentNullException(nameof(navigationManager));
        Localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
    }

    public IStringLocalizer Localizer { get; }

    [RelayCommand]
    private async Task ShowCreateIntegrationDialog()
    {
        // Show opens the dialog with a localized title, and awaiting its Result waits until the
        // dialog is closed or cancelled.
        var result = await _dialogService.Show<AddIntegration>(Localizer.GetString("Add Integration")).Result;

        if (!result.Canceled)
        {
            // Data is unboxed to a Guid, so a confirmed result whose Data is null or not a Guid
            // throws here.
            _navigationManager.NavigateTo(IntegrationRoutes.DetailPage((Guid)result.Data), false);
        }
    }
}
