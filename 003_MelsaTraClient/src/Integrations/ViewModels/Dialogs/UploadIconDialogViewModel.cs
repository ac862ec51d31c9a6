/*
 * Backs a dialog that uploads a PNG icon for the integration given by IntegrationId. OnInitialized
 * has to run before UploadFile, because it creates the file uploader and limits it to .png files.
 * UploadFile checks that a file was chosen, reads it fully into memory, sends it to the API and
 * then closes the dialog; Cancel closes it as cancelled. IsProcessing is true while a read or an
 * upload is in progress. The hosting dialog has to set DialogInstance before either command runs.
 */
using MelsaTra.Client.Components.Shared.Interfaces;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.Services.Shared;
using MelsaTra.Client.FileUpload.ViewModels.Steps;
using MelsaTra.Client.Settings.ViewModels.Components;
using MelsaTra.Contracts.Models.Integration;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using MudBlazor;
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace MelsaTra.Client.Integrations.ViewModels.Dialogs;

public sealed partial class UploadIconDialogViewModel : ViewModelBase
{
    private readonly ISnackbar _snackbar;
    private readonly IIntegrationApiService _integrationApiService;
    private readonly IModelFactory _modelFactory;
    /// <summary>
    /// Starting value of DragClass: the CSS classes for the dashed drop area.
    /// </summary>
    private const string DefaultDragClass = "relative rounded-lg border-2 border-dashed pa-4 mt-4 mud-width-full mud-height-full z-10";

    [ObservableProperty]
    private Guid _integrationId;

    [ObservableProperty]
    private IFileUploaderViewModel _fileUploader;

    [ObservableProperty]
    private bool _isProcessing;

    [ObservableProperty]
    private string _dragClass = DefaultDragClass;

    [ObservableProperty]
    private MudDialogInstance _dialogInstance;

    public IStringLocalizer Localizer { get; }

    public event Action<Guid> OnImportComplete;

    public UploadIconDialogViewModel(
        [NotNull] IIntegrationApiService integrationApiService,
        [NotNull] ISnackbar snackbar,
        [NotNull] IStringLocalizer<IntegrationImportFormViewModel> localizer,
        [NotNull] IModelFactory modelFactory)
    {
        _snackbar = snackbar ?? throw new ArgumentNullException(nameof(snackbar));
        Localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        _integrationApiService = integrationApiService ?? throw new ArgumentNullException(nameof(integrationApiService));
        _modelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));
    }

    public override void OnInitialized()
    {
        FileUploader = _modelFactory.Create<IFileUploaderViewModel, FileUploaderViewModel>();
        FileUploader.FileType = ".png";
    }

    [RelayCommand]
    private async Task UploadFile()
    {
        // With no file selected, only a warning snackbar is shown; the processing flag and the
        // dialog are left unchanged.
        if (!FileUploader.FileExists)
        {
            _snackbar.Add(Localizer.GetString("No File Selected"), Severity.Warning);
            return;
        }

        IsProcessing = true;
        var file = await GetArrayFromFile(FileUploader.File);

        // A read that failed or went over the size limit resets the flag and clears the selection
        // so another file can be picked; the dialog stays open.
        if (file == null)
        {
            IsProcessing = false;
            FileUploader.ClearFile();
            return;
        }

        // The icon is sent as the raw file bytes, with no other fields set here.
        var icon = new UploadIconModel()
        {
            FileData = file,
        };

        // The dialog closes only after this await completes, so it stays open with IsProcessing
        // true while the upload runs.
        await _integrationApiService.UploadIcon(IntegrationId, icon);
        IsProcessing = false;
        DialogInstance.Close();
    }

    [RelayCommand]
    public void Cancel()
    {
        DialogInstance.Cancel();
    }

    /// <summary>
    /// Reads the whole browser file into memory; OpenReadStream is called with its default size
    /// limit, so a larger file, or any failed read, gives null.
    /// </summary>
    private async Task<byte[]?> GetArrayFromFile(IBrowserFile file)
    {
        try
        {
            // Using declarations dispose the browser stream first and then the memory stream when
            // the try block ends, including when an exception is thrown.
            using var ms = new System.IO.MemoryStream();
            await using var stream = file.OpenReadStream();

            await stream.CopyToAsync(ms);
            // ToArray copies the buffered contents into a new array sized to the bytes read.
            return ms.ToArray();
        }
        catch (Exception)
        {
            return null;
        }
    }
}
