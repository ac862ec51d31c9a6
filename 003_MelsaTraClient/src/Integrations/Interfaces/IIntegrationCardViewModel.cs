/*
 * Contract for one integration card: the wrapped IntegrationModel, click command and button text
 * can be set, while the icon URL, status colour, name, icon and button style are read-only display
 * values.
 */
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Contracts.Models.Integration;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Integrations.Interfaces;

public interface IIntegrationCardViewModel : IViewModel
{
    IStringLocalizer Localizer { get; }
    string ButtonStyle { get; }
    IntegrationModel Integration { get; set; }
    string IconUrl { get; }
    IRelayCommand<IntegrationModel> ClickCommand { get; set; }
    Color StatusColor { get; }
    string StatusName { get; }
    string StatusIcon { get; }
    string ButtonText { get; set; }
}
