using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using MelsaTra.Client.Components.Shared.Interfaces;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.Services.Shared;
using MelsaTra.Client.FileUpload.ViewModels.Steps;
using MelsaTra.Client.Integrations.Interfaces;
using MelsaTra.Contracts.Models.Integration;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Settings.ViewModels.Components;
/// <summary>
/// Provides a view model for integration import forms, handling file import logic, dialog state, and user feedback.
/// </summary>
/// <param name="ioApiService">The API service used for integration import operations.</param>
/// <param name="snackbar">The service for displaying snackbar notifications to the user.</param>
/// <param name="localizer">The localization service for UI text.</param>
/// <param name="modelFactory">The factory for creating model instances and injecting dependencies.</param>
public sealed partial class IntegrationImportFormViewModel : ViewModelBase, IIntegrationImportFormViewModel
{
 	 /// <summary>
 	 /// Assigned only in OnInitialized; ImportFile dereferences it, so the command must not run
 	 /// before initialization.
 	 /// </summary>
 	 [ObservableProperty] private IFileUploaderViewModel _fileUploader = null!;
 	 /// <summary>
 	 /// Set while a file is being read and sent; every path out of ImportFile that sets it should
 	 /// clear it again.
 	 /// </summary>
 	 [ObservableProperty] private bool _isProcessing;
 	 [ObservableProperty] private string _dragClass = DefaultDragClass;
 	 /// <summary>
 	 /// Marked null! and not assigned in this class, so it stays null until some other code sets
 	 /// it.
 	 /// </summary>
 	 [ObservableProperty] private IRelayCommand _cancelCommand = null!;
	 private readonly ISnackbar _snackbar;
	 private readonly IIntegrationApiService _ioApiService;
	 private readonly IModelFactory _modelFactory;
	 /// <summary>
	 /// Same class string as the integration form's drop zone, kept here as its own copy.
	 /// </summary>
	 private const string DefaultDragClass = "relative rounded-lg border-2 border-dashed pa-4 mt-4 mud-width-full mud-height-full z-10";

	/// <summary>
	/// Each dependency is checked at construction, so a missing registration fails here rather than
	/// at first use.
	/// </summary>
	public IntegrationImportFormViewModel([NotNull] IIntegrationApiService ioApiService, [NotNull] ISnackbar snackbar, [NotNull] IStringLocalizer<IntegrationImportFormViewModel> localizer, [NotNull] IModelFactory modelFactory)
	{
		_snackbar = snackbar ?? throw new ArgumentNullException(nameof(snackbar));
		Localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
		_ioApiService = ioApiService ?? throw new ArgumentNullException(nameof(ioApiService));
		_modelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));
	}
	public IStringLocalizer Localizer { get; }

	/// <summary>
	/// Occurs when the import operation is complete, providing the resulting identifier.
	/// </summary>
	public event Action<Guid>? OnImportComplete;

	public override void OnInitialized()
	{
		// Built through the model factory rather than with new, so the uploader gets its own
		// injected dependencies.
		FileUploader = _modelFactory.Create<IFileUploaderViewModel, FileUploaderViewModel>();
		// Limits the uploader to JSON files, which matches the deserializer used in
		// GetImportFromFile.
		FileUploader.FileType = ".json";
	}

	[RelayCommand]
	private async Task ImportFile()
	{
		// With no file chosen, nothing is read or sent: the user gets a localized warning and
		// IsProcessing is never set.
		if (!FileUploader.FileExists)
		{
			_snackbar.Add(Localizer.GetString("No File Selected"), Severity.Warning);
			return;
		}

		IsProcessing = true;
		// FileExists was checked above, so File is taken to be non-null here.
		var content = await GetImportFromFile(FileUploader.File!);

		// A null result means the file could not be parsed; the error was already shown, and the
		// file is cleared so the user must choose again.
		if (content is null)
		{
			IsProcessing = false;
			FileUploader.ClearFile();
			return;
		}

		// If Import throws, the line that resets IsProcessing is skipped and the flag stays true.
		var result = await _ioApiService.Import(content);
		// On failure, OnImportComplete is not raised and the user gets no message from this
		// method.
		if (result.Succeeded)
		{
			// Subscribers receive the id of the newly imported integration.
			OnImportComplete?.Invoke(result.Data);
		}

		IsProcessing = false;
	}

	private async Task<IntegrationExportModel?> GetImportFromFile(IBrowserFile file)
	{
		try
		{
			// Any exception, including a file over the size limit or JSON that doesn't match the
			// model, ends in the same format error below.
			await using var stream = file.OpenReadStream(maxAllowedSize: 512000 /*500kb*/);
			var content = await JsonSerializer.DeserializeAsync<IntegrationExportModel>(stream);
			return content;
		}
		catch (Exception)
		{
			// Returning null tells ImportFile to stop, reset the processing flag and clear the
			// file.
			_snackbar.Add(Localizer.GetString("File is not in the correct format"), Severity.Error);
			return null;
		}
	}
}
