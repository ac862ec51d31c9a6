/*
 * Collects display text for creating, updating and deleting form fields: dialog titles, button
 * captions, field labels and result messages.
 */
namespace MelsaTra.Client.Components.Form.Constants;

public static class FormLocalization
{
    /// <summary>
    /// The Update and Create titles pair with the Update and Create dialog button captions below,
    /// one pair for each dialog mode.
    /// </summary>
    public const string UpdateFieldTitle = "Update Field";
    public const string CreateFieldTitle = "Create Field";
    public const string AddFieldTooltip = "Add Field";
    public const string CancelButtonText = "Cancel";
    public const string SaveButtonText = "Add";
    public const string DeleteFieldDialogTitle = "Delete Field";
    public const string DeleteFieldDialogMessage = "Are you sure you would like to delete this field?";
    public const string NoFieldsAvailableMessage = "No Fields Available";
    public const string TypeLabel = "Type";
    public const string RequiredFieldLabel = "Required";
    public const string LabelFieldLabel = "Label";
    public const string DefaultValueFieldLabel = "Default Value";
    public const string ReadOnlyFieldLabel = "ReadOnly";
    public const string DescriptionFieldLabel = "Description";
    /// <summary>
    /// Caption of the confirm button in the delete dialog, whose title and question are above.
    /// </summary>
    public const string DeleteDialogButtonText = "Delete";
    public const string CreateDialogButtonText = "Create";
    public const string UpdateDialogButtonText = "Update";
    public const string SuccessfulFieldCreateMessage = "Field Created";
    /// <summary>
    /// {0} takes the name or identifier of the field; UnableToDeleteMessage uses the same slot.
    /// </summary>
    public const string DeleteFieldSuccess = "Field {0} deleted";
    public const string UnableToUpdateMessage = "Unable to update";
    public const string UnableToDeleteMessage = "Unable to delete field {0}";
}
