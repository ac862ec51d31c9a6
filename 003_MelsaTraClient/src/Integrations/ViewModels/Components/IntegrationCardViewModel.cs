/*
 * Backs one integration's card. The parent sets Integration, ClickCommand and ButtonText, and the
 * card derives its icon URL, button colour, and status colour, label and icon from Integration.
 * The derived properties read Integration without a null check, so it must be set before the card
 * renders.
 */
using System.Diagnostics.CodeAnalysis;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Integrations.Interfaces;
using MelsaTra.Client.Services.Options;
using MelsaTra.Contracts.Enums;
using MelsaTra.Contracts.Models.Integration;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using MudBlazor;

namespace MelsaTra.Client.Integrations.ViewModels.Components;

public sealed partial class IntegrationCardViewModel : ViewModelBase, IIntegrationCardViewModel
{
    private readonly IOptions<BlobStorageOptions> _blobOptions;

    public IntegrationCardViewModel(
        [NotNull] IStringLocalizer<IntegrationCardViewModel> localizer,
        [NotNull] IOptions<BlobStorageOptions> blobOptions)
    {
        Localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        _blobOptions = blobOptions ?? throw new ArgumentNullException(nameof(blobOptions));
    }

    public IStringLocalizer Localizer { get; }

    /// <summary>
    /// The generated Integration setter raises PropertyChanged only for itself. The derived getters
    /// stay current because ViewBase and ChildViewBase re-render on any PropertyChanged.
    /// </summary>
    [ObservableProperty]
    private IntegrationModel _integration;

    [ObservableProperty]
    private IRelayCommand<IntegrationModel> _clickCommand;

    [ObservableProperty]
    private string _buttonText;

    public string IconUrl => $"{_blobOptions.Value.IconsUrl}/{Integration.Id}";

    /// <summary>
    /// The card's button takes the integration's own colour.
    /// </summary>
    public string ButtonStyle => $"color: {Integration.Color};";

    private bool IsPublished => Integration.Status == IntegrationStatus.Published;

    public Color StatusColor => IsPublished ? Color.Success : Color.Default;

    /// <summary>
    /// The enum name is the localizer key, and with no matching resource the localizer returns the
    /// name itself.
    /// </summary>
    public string StatusName => Localizer[Integration.Status.ToString()];

    public string StatusIcon => IsPublished ? Icons.Material.Filled.Public : Icons.Material.Filled.Edit;
}
