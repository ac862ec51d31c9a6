using System.ComponentModel;

namespace MelsaTra.Client.Core.MVVM.Abstraction;

/// <summary>
/// A view model whose view runs these hooks at the matching points of its own life cycle.
/// </summary>
public interface IViewModel : INotifyPropertyChanged
{
    void OnInitialized();

    Task OnInitializedAsync();

    void OnAfterRender(bool firstRender);
}
