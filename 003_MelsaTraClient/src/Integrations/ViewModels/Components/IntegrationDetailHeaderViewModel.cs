/*
 * View model for an integration detail header. It holds the integration being shown, builds its
 * icon URL, keeps a MudTabs component on the active tab, and exposes commands to upload an icon,
 * delete the integration and export it. Assigning Integration stamps DateLoaded, which is part of
 * the icon URL's query string. A tab is activated either on first render or whenever ActiveTab
 * changes after MudTabs is set. Clicking a tab navigates to a route and does not switch the panel
 * directly.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.Routes;
using MelsaTra.Client.Core.Services.Shared;
using MelsaTra.Client.Integrations.Enums;
using MelsaTra.Client.Integrations.Interfaces;
using MelsaTra.Client.Integrations.Views.Dialogs;
using MelsaTra.Client.Services.Options;
using MelsaTra.Contracts.Models.Integration;
using MelsaTra.Contracts.Services.DateTime;
using MelsaTra.Contracts.Services.Json;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using MudBlazor;

namespace MelsaTra.Client.Integrations.ViewModels.Components;

public sealed partial class IntegrationDetailHeaderViewModel(
    [NotNull] IDateTimeService dateTimeService,
    [NotNull] IStringLocalizer<IntegrationDetailHeaderViewModel> localizer,
    [NotNull] IJsonService jsonService,
    [NotNull] IIntegrationApiService integrationApiService,
    [NotNull] INavigationManager navigationManager,
    [NotNull] IFileService fileService,
    [NotNull] IOptions<BlobStorageOptions> blobOptions,
    [NotNull] IDialogService dialogService
    ) : ViewModelBase, IIntegrationDetailHeaderViewModel{
    /// <summary>
    /// Each injected dependency is checked here and throws ArgumentNullException when null, so the
    /// members below can use them without null checks.
    /// </summary>
    public IStringLocalizer Localizer { get; } = localizer ?? throw new ArgumentNullException(nameof(localizer));
    private readonly IDialogService _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
    private readonly IOptions<BlobStorageOptions> _blobOptions = blobOptions ?? throw new ArgumentNullException(nameof(blobOptions));
    private readonly INavigationManager _navigationManager = navigationManager ?? throw new ArgumentNullException(nameof(navigationManager));
    private readonly IJsonService _jsonService = jsonService ?? throw new ArgumentNullException(nameof(jsonService));
    private readonly IIntegrationApiService _integrationApiService = integrationApiService ?? throw new ArgumentNullException(nameof(integrationApiService));
    private readonly IFileService _fileService = fileService ?? throw new ArgumentNullException(nameof(fileService));
    private readonly IDateTimeService _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));

    // ------------------------------------------------------------------------

    [ObservableProperty]
    public IntegrationModel _integration;

    /// <summary>
    /// Set in OnIntegrationChanged and appended as the query string of IconUrl, so assigning a new
    /// integration gives a different icon URL.
    /// </summary>
    [ObservableProperty]
    private DateTime? _dateLoaded;

    // ------------------------------------------------------------------------

    public string IconUrl => $"{_blobOptions.Value.IconsUrl}/{Integration.Id}?{DateLoaded}";

    // ------------------------------------------------------------------------

    #region [Tabs]

    [ObservableProperty]
    private MudTabs _mudTabs;

    /// <summary>
    /// Used as the panel id passed to MudTabs.ActivatePanel, both after first render and on every
    /// change.
    /// </summary>
    [ObservableProperty]
    private IntegrationDetailTabs _activeTab;

    /// <summary>
    /// Only the first render activates a panel; later renders leave the tab selection to
    /// OnActiveTabChanged.
    /// </summary>
    public override void OnAfterRender(bool firstRender){
        if (firstRender){
            MudTabs.ActivatePanel(ActiveTab, false);
        }
    }

    #endregion

    // ------------------------------------------------------------------------

    [RelayCommand]
    private async Task ShowUploadIconDialog(){
        // The key is the dialog's property name, so UploadIcon receives the id through that
        // parameter.
        DialogParameters parameters = new(){
            [nameof(UploadIcon.IntegrationId)] = Integration.Id
        };
        // The dialog's result is not read; the command finishes when the dialog closes.
        await _dialogService.ShowAsync<UploadIcon>(Localizer.GetString("Upload Icon"), parameters);
    }

    [RelayCommand]
    private async Task Delete(){
        // The message box returns true for Delete, and false or null when it is cancelled or
        // dismissed.
        bool? result = await _dialogService.ShowMessageBox(
            Localizer.GetString("Delete '{0}' Integration", Integration.Name),
            Localizer.GetString("Are you sure you would like to delete this Integration?"),
            Localizer.GetString("Delete"),
            cancelText: Localizer.GetString("Cancel"));
        // Both false and null stop here, so only an explicit Delete goes on.
        if (result is not true){
            return;
        }

        // Navigation to the list happens before the delete request is awaited.
        _navigationManager.NavigateTo("Integrations");
        await _integrationApiService.Delete(Integration);
    }

    [RelayCommand]
    private async Task Export(){
        // Nothing is saved when the export call does not succeed.
        Contracts.Services.Wrapper.IResult<IntegrationExportModel> result = await _integrationApiService.GetExport(Integration.Id);
        if (result.Succeeded){
            string json = _jsonService.Serialize(result.Data);
            // Encoded as UTF-8, the encoding the import reads back.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(json);
            // The file is named after the integration, e.g. "Billing" becomes "Billing.json".
            string fileName = Integration.Name + ".json";

            await _fileService.SaveFile(fileName, bytes);
        }
    }

    public void OnTabClick( IntegrationDetailTabs tab){
        // Enum.GetName yields the member's name, so the last route segment is spelled exactly like
        // the IntegrationDetailTabs member.
        _navigationManager.NavigateTo(IntegrationRoutes.DetailPage(Integration.Id) + "/" + Enum.GetName(tab));
    }

    partial void OnIntegrationChanged(IntegrationModel value){
        // The toolkit calls this each time Integration is assigned a different value, refreshing
        // the icon URL's query string.
        DateLoaded =  _dateTimeService.GetUtcNow();
    }

    partial void OnActiveTabChanged(IntegrationDetailTabs value){
        // ActiveTab can be set before the tabs component has rendered; activation is skipped then,
        // and OnAfterRender covers the first render.
        if (MudTabs != null){
            MudTabs.ActivatePanel(ActiveTab, false);
        }
    }
}
