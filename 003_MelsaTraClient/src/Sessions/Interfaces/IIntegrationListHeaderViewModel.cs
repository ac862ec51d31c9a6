/*
 * Contract for a list header view model with settable search text and status id, plus read-only
 * filters and localizer.
 */
using MelsaTra.Client.Core.MVVM.Abstraction;
using Microsoft.Extensions.Localization;

namespace MelsaTra.Client.Sessions.Interfaces;

public interface IIntegrationListHeaderViewModel : IViewModel
{
    string SearchString { get; set; }
    int? StatusId { get; set; }
    IDictionary<string, string> Filters { get; }
    IStringLocalizer Localizer { get; }
}
