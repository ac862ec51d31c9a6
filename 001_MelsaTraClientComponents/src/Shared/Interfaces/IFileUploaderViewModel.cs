/*
 * Defines what a file upload view binds to: the chosen browser file and whether one exists, a drag
 * class that commands set and clear during dragging, and an async command for input changes.
 */
using MelsaTra.Client.Core.MVVM.Abstraction;
using CommunityToolkit.Mvvm.Input;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;

namespace MelsaTra.Client.Components.Shared.Interfaces;

public interface IFileUploaderViewModel : IViewModel
{
    string FileType { get; set; }

    string DragClass { get; }
    bool FileExists { get; }

    IBrowserFile File { get; }

    void ClearFile();

    IAsyncRelayCommand<InputFileChangeEventArgs> InputFileChangedCommand { get; }

    IRelayCommand SetDragClassCommand { get; }

    IRelayCommand ClearDragClassCommand { get; }

    IStringLocalizer Localizer { get; }
}
