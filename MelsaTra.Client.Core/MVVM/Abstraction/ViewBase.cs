using System.ComponentModel;
using Microsoft.AspNetCore.Components;

namespace MelsaTra.Client.Core.MVVM.Abstraction;

/// <summary>
/// A view that owns its view model: it comes from the container and is disposed with the view.
/// </summary>
public abstract class ViewBase<TViewModel> : ComponentBase, IDisposable
    where TViewModel : IViewModel
{
    [Inject]
    public TViewModel ViewModel { get; set; } = default!;

    protected override void OnInitialized()
    {
        ViewModel.PropertyChanged += OnViewModelPropertyChanged;
        ViewModel.OnInitialized();
    }

    protected override Task OnInitializedAsync() => ViewModel.OnInitializedAsync();

    protected override void OnAfterRender(bool firstRender) => ViewModel.OnAfterRender(firstRender);

    private void OnViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e) => InvokeAsync(StateHasChanged);

    public void Dispose()
    {
        ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
        (ViewModel as IDisposable)?.Dispose();
    }
}
