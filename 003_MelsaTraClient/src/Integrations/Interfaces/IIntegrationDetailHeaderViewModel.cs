/*
 * Contract for the header of an integration detail view: it exposes the integration and its icon
 * URL, async commands for uploading an icon, exporting and deleting, and tab state through
 * ActiveTab, OnTabClick and a nullable MudTabs reference.
 */
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Integrations.Enums;
using MelsaTra.Contracts.Models.Integration;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Integrations.Interfaces;

public interface IIntegrationDetailHeaderViewModel : IViewModel
{
    IntegrationModel Integration { get; set; }
    string IconUrl { get; }
    IStringLocalizer Localizer { get; }
    void OnTabClick(IntegrationDetailTabs tab);
    IAsyncRelayCommand ShowUploadIconDialogCommand { get; }
    IAsyncRelayCommand ExportCommand { get; }
    IAsyncRelayCommand DeleteCommand { get; }
    MudTabs? MudTabs { get; set; }
    IntegrationDetailTabs ActiveTab { get; set; }
}
