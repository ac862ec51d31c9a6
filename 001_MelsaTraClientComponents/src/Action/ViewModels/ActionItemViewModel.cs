/*
 * Holds view state for one displayable action item: the hover and leave commands set IsHovered,
 * and two computed inline styles swap between the action's color and white depending on that flag.
 */
using System.Diagnostics.CodeAnalysis;
using MelsaTra.Client.Core.MVVM.Abstraction;

using MelsaTra.Contracts.Models.Action;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using MudBlazor;

namespace MelsaTra.Client.Components.Action.ViewModels;

public sealed partial class ActionItemViewModel : ViewModelBase
{
    #region Fields

    [ObservableProperty]
    private bool _isHovered;

    #endregion Fields

    #region Constructor

    public ActionItemViewModel(
        [NotNull] IDisplayableActionModel action,
        IRelayCommand<IDisplayableActionModel>? clickCommand = null)
    {
        // A null action throws at construction, so the color styles can read Action.Color.
        _action = action ?? throw new ArgumentNullException(nameof(action));
        _clickCommand = clickCommand;
    }

    #endregion Constructor

    #region Properties

    /// <summary>
    /// Not hovered gives an empty style; hovered with Color "#1976d2" gives "background-color:
    /// #1976d2;".
    /// </summary>
    public string BackgroundColorStyle => !IsHovered ? string.Empty : $"background-color: {Action.Color};";

    /// <summary>
    /// When hovered, the icon turns white against the filled background.
    /// </summary>
    public string IconColorStyle => !IsHovered ? $"color: {Action.Color};" : $"color: {Colors.Shades.White};";

    [ObservableProperty]
    private IDisplayableActionModel _action;

    [ObservableProperty]
    private IRelayCommand<IDisplayableActionModel>? _clickCommand;

    #endregion Properties

    #region RelayCommands

    [RelayCommand]
    private void OnMouseHover()
    {
        IsHovered = true;
    }

    [RelayCommand]
    private void OnMouseLeave()
    {
        IsHovered = false;
    }

    #endregion RelayCommands
}
