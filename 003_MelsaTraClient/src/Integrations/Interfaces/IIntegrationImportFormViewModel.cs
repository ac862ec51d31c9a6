/*
 * Contract for importing an integration from a file: a file uploader, an async import command, a
 * processing flag, a settable cancel command, and OnImportComplete passing a Guid.
 */
using MelsaTra.Client.Components.Shared.Interfaces;
using MelsaTra.Client.Core.MVVM.Abstraction;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;

namespace MelsaTra.Client.Integrations.Interfaces;

public interface IIntegrationImportFormViewModel : IViewModel
{
    IFileUploaderViewModel FileUploader { get; }
    bool IsProcessing { get; set; }
    IStringLocalizer Localizer { get; }
    IAsyncRelayCommand ImportFileCommand { get; }
    event Action<Guid> OnImportComplete;
    IRelayCommand CancelCommand { get; set; }
}
