/*
 * Contract for a view model that shows integration cards with string filters and a loading flag;
 * HasNoData is read-only, while the click command and card button text can be assigned.
 */
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Contracts.Models.Integration;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;

namespace MelsaTra.Client.Integrations.Interfaces;

public interface IIntegrationCardListViewModel : IViewModel
{
    IEnumerable<IIntegrationCardViewModel> Integrations { get; set; }
    IDictionary<string, string> Filters { get; set; }
    bool IsLoading { get; set; }
    bool HasNoData { get; }
    IStringLocalizer Localizer { get; }
    IRelayCommand<IntegrationModel> ClickCommand { get; set; }
    string CardButtonText { get; set; }
}
