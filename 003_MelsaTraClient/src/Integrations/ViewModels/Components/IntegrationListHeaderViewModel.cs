/*
 * Keeps the search text and optional status of an integration list header and turns them into a
 * string dictionary of filters.
 */
using MelsaTra.Client.Core.MVVM.Abstraction;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.Localization;
using System.Diagnostics.CodeAnalysis;
using MelsaTra.Client.Sessions.Interfaces;

namespace MelsaTra.Client.Integrations.ViewModels.Components;

public sealed partial class IntegrationListHeaderViewModel : ViewModelBase, IIntegrationListHeaderViewModel
{
    /// <summary>
    /// The generator makes this a StatusId property that raises change notifications; null means no
    /// status filter.
    /// </summary>
    [ObservableProperty]
    private int? _statusId = null;
    
    [ObservableProperty]
    private string _searchString = "";

    public IntegrationListHeaderViewModel([NotNull] IStringLocalizer<IntegrationListHeaderViewModel> localizer)
    {
        Localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
    }

    public IStringLocalizer Localizer { get; }
    
    public IDictionary<string, string> Filters
    {
        get
        {
            // The dictionary is rebuilt on every read, so later reads reflect current values.
            Dictionary<string, string> filters = new()
            {
                { "SearchString", SearchString }
            };
            // StatusId is added only when set; for example, "abc" and 3 give SearchString=abc and
            // StatusId=3.
            if (StatusId is not null) filters.Add("StatusId", StatusId.ToString()!);
            return filters;
        }
    }
}
