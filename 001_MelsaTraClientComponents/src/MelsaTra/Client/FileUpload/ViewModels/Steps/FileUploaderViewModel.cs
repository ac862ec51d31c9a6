/*
 * Holds the state for a single-file upload step: the chosen browser file, a file type string and
 * the CSS class string for the drop zone. The generated commands add a primary border to that
 * class while dragging and restore the base string afterwards. The input-change command restores
 * it too and keeps the first selected file. ClearFile empties the selection, and FileExists
 * follows it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using MelsaTra.Client.Components.Shared.Interfaces;

using MelsaTra.Client.Core.MVVM.Abstraction;
using System.Diagnostics.CodeAnalysis;

namespace MelsaTra.Client.FileUpload.ViewModels.Steps
{
    public sealed partial class FileUploaderViewModel : ViewModelBase, IFileUploaderViewModel
    {
        private const string DefaultDragClass = "relative rounded-lg border-2 border-dashed pa-4 mt-4 mud-width-full mud-height-full z-10";

        public FileUploaderViewModel([NotNull] IStringLocalizer<FileUploaderViewModel> localizer)
        {
            Localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        }

        public IStringLocalizer Localizer { get; }

        public bool FileExists => File is not null;

        [ObservableProperty] private IBrowserFile _file;
        [ObservableProperty] private string _dragClass = DefaultDragClass;
        [ObservableProperty] private string _fileType;

        [RelayCommand]
        private void SetDragClass()
        {
            // Builds from the constant rather than the current value, so repeated drag events
            // never stack the extra class.
            DragClass = $"{DefaultDragClass} mud-border-primary";
        }

        [RelayCommand]
        private void ClearDragClass()
        {
            DragClass = DefaultDragClass;
        }

        [RelayCommand]
        private async Task OnInputFileChanged(InputFileChangeEventArgs args)
        {
            // Restores the base look before reading files, so the drop zone resets even when no
            // file is kept.
            ClearDragClass();

            // Define max file count
            const int maxFiles = 10;

            // Only the first file is kept, and an empty selection leaves the current File
            // unchanged.
            IBrowserFile? file = args.GetMultipleFiles(maxFiles).FirstOrDefault();
            if (file is not null)
            {
                File = file;
            }
        }

        public void ClearFile()
        {
            File = null;
        }
    }
}
