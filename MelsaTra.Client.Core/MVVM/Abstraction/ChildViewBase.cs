/*
 * Base component for a view whose view model is passed in as a parameter. It forwards the
 * life-cycle hooks to the view model and re-renders on its PropertyChanged, but on dispose it only
 * unsubscribes and never disposes the view model.
 */
using System.ComponentModel;
using Microsoft.AspNetCore.Components;

namespace MelsaTra.Client.Core.MVVM.Abstraction;

/// <summary>
/// A view whose view model is handed in by its parent, which keeps owning it.
/// </summary>
public abstract class ChildViewBase<TViewModel> : ComponentBase, IDisposable
    where TViewModel : IViewModel
{
    private TViewModel? _observed;

    [Parameter]
    public TViewModel ViewModel { get; set; } = default!;

    protected override void OnInitialized() => ViewModel.OnInitialized();

    protected override Task OnInitializedAsync() => ViewModel.OnInitializedAsync();

    /// <summary>
    /// Subscribes only when a different instance arrives and drops the old one's handler first, so
    /// setting the same parameter again never adds a duplicate handler.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (ReferenceEquals(_observed, ViewModel)) return;
        if (_observed is not null) _observed.PropertyChanged -= OnViewModelPropertyChanged;
        _observed = ViewModel;
        ViewModel.PropertyChanged += OnViewModelPropertyChanged;
    }

    protected override void OnAfterRender(bool firstRender) => ViewModel.OnAfterRender(firstRender);

    private void OnViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e) => InvokeAsync(StateHasChanged);

    public void Dispose()
    {
        if (_observed is not null) _observed.PropertyChanged -= OnViewModelPropertyChanged;
    }
}
