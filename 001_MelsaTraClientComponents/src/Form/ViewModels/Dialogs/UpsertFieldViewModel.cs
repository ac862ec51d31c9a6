/*
 * Backs the dialog that adds or edits one form field. The dialog sets Field, Form and
 * DialogInstance before use. Setting Field subscribes to its PropertyChanged, so a change of the
 * field's Type updates SelectedType and clears the default value. FieldTypes offers the concrete
 * control types found by reflection. Save validates the MudForm and closes the dialog with the
 * field as its result, while Cancel closes it as cancelled. Dispose removes the subscription from
 * the current field.
 */
using System.Diagnostics.CodeAnalysis;
using MelsaTra.Client.Components.Form.Views.Controls;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.Services.Shared;
using MelsaTra.Client.Core.Validation;
using MelsaTra.Client.Services.Validators;
using MelsaTra.Contracts.Models.Form;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Components.Form.ViewModels.Dialogs;
public sealed partial class UpsertFieldViewModel : ViewModelBase, IDisposable
{
    public UpsertFieldViewModel(
        [NotNull] IStringLocalizer<UpsertFieldViewModel> localizer,
        [NotNull] IValidatorFactory validatorFactory)
    {
        ArgumentNullException.ThrowIfNull(validatorFactory);

        // The validator is resolved once per view model, for the FieldValidator and FieldModel
        // pair.
        Validator = validatorFactory.GetValidator<FieldValidator, FieldModel>();
        Localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
    }

    public IValidatorDecorator Validator { get; }

    [ObservableProperty]
    [NotNull]
    private FieldModel? _field;

    [ObservableProperty]
    [NotNull]
    private MudForm? _form;

    [ObservableProperty]
    [NotNull]
    private string? _selectedType;


    [ObservableProperty]
    private Guid _parentId;

    [ObservableProperty]
    [NotNull]
    private MudDialogInstance? _dialogInstance;
    /// <summary>
    /// This is rebuilt by reflection on every read. It maps each concrete BaseControl subclass in
    /// that assembly, except CustomControl, from simple name to full name. ToDictionary throws if
    /// two such types share a simple name.
    /// </summary>
    public IDictionary<string, string> FieldTypes => typeof(BaseControl)
        .Assembly.GetTypes()
        .Where(
            t => t.IsSubclassOf(typeof(BaseControl))
            && !t.IsAbstract
            && t.FullName != typeof(CustomControl).FullName)
        .ToDictionary(k => k.Name, v => v.FullName!);             
    public IStringLocalizer Localizer { get; }

    private void Field_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // The handler runs for any property change, but acts only when Type no longer matches
        // SelectedType. For example, switching from a text type to a date type clears the old
        // DefaultValue, which may not fit the new type.
        if (sender is FieldModel field && SelectedType != field.Type)
        {
            SelectedType = field.Type;
            field.DefaultValue = string.Empty;
        }
    }    

    /// <summary>
    /// Runs from the generated Field setter, so each field assigned is subscribed when it is set.
    /// </summary>
    partial void OnFieldChanged(FieldModel value) =>
        Field.PropertyChanged += Field_PropertyChanged;

    [RelayCommand]
    private async Task OnSave()
    {
        // Validate must complete before IsValid is read. On an invalid form the dialog stays open.
        await Form.Validate();
        if (!Form.IsValid)
            return;        

        DialogInstance.Close(Field);        
    }

    [RelayCommand]
    private void OnCancel()
    {
        DialogInstance.Cancel();
    }

    /// <summary>
    /// Only the Field held at disposal is unsubscribed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        Field.PropertyChanged -= Field_PropertyChanged;
    }
}
