/*
 * Holds the fixed English display text for the integration screens: page and tab titles, button
 * and field labels, dialog text, tooltips, and success and error messages. Entries containing {0}
 * are composite format strings that expect one argument, such as an integration or field name, to
 * be filled in with string.Format or similar before display.
 */
namespace MelsaTra.Client.Integrations.Constants;

/// <summary>
/// Every member is const, so referencing assemblies copy the values in at compile time, and a
/// changed value shows up there only after they are recompiled.
/// </summary>
public static class IntegrationLocalization
{
    public const string SuccessfulCreateMessage = "Integration Created";
    public const string UnableToCreateIntegrationMessage = "Unable to create Integration";
    public const string SaveButtonText = "Save";
    public const string SavingButtonText = "Saving...";
    public const string NameFieldLabel = "Name";
    public const string CancelButtonText = "Cancel";
    public const string PageTitle = "Integration";
    public const string AddButtonText = "Add Integration";
    public const string NavGroupText = "Integrations";
    public const string NoNavItemsMessage = "No Integrations Avaliable";
    public const string EmptyTitle = "No Integration Selected";
    public const string UpdateDialogTitle = "Update Integration";
    public const string UpdateDialogButtonText = "Update";
    public const string AddDialogTitle = "Add Integration";
    public const string CreateDialogButtonText = "Create";
    /// <summary>
    /// The {0} takes the integration name; for example, Orders gives "Delete 'Orders' Integration".
    /// </summary>
    public const string DeleteDialogTitle = "Delete '{0}' Integration";
    public const string DeleteDialogButtonText = "Delete";
    public const string DeleteDialogMessage = "Are you sure you would like to delete this Integration?";
    public const string CreatedMessage = "Integration '{0}' Created";
    public const string UpdatedMessage = "Integration '{0}' Updated";
    /// <summary>
    /// UnableToFindMessage and NotFoundError hold the same text but are separate constants, so
    /// editing one leaves the other unchanged.
    /// </summary>
    public const string UnableToFindMessage = "Unable to find Integration '{0}'";
    public const string UpdateTooltip = "Update Integration";
    public const string DeleteTooltip = "Delete Integration";
    public const string DetailTabTitle = "Detail";
    public const string ActionsMenuText = "Actions";
    public const string InstanceTabTitle = "Instances";
    public const string FieldTabTitle = "Fields";
    public const string PublishTabTitle = "Publish";
    public const string NotifierTabTitle = "Notifiers";
    public const string IntegrationDeletedMessage = "Integration Deleted";
    public const string IntegrationSavedMessage = "Integration Saved";
    public const string NotFoundError = "Unable to find Integration '{0}'";
    public const string UnableToUpdateMessage = "Unable to update Integration '{0}'";
    public const string UnableToDeleteIntegrationError = "Unable to delete Integration '{0}'";
    /// <summary>
    /// This has the same text as AddButtonText but is defined separately, so the two labels change
    /// independently.
    /// </summary>
    public const string AddIntegrationButtonText = "Add Integration";
    public const string WorkflowTabTitle = "Workflows";
    public const string ExportIntegrationToolTip = "Export Integration";
    public const string ImportTitle = "Import Integration";
    public const string SelectFileText = "Select File";
    public const string ImportButtonText = "Import";
    public const string ImportSuccessMessage = "Import Successful";
    public const string UnableToProcessFileError = "File is not in the correct format";
    public const string ImportServerError = "Something went wrong while importing file";
    public const string NoFileSelected = "No File Selected";
    public const string ProcessingText = "Processing...";
    public const string ExportButtonText = "Export";
    /// <summary>
    /// This has the same text as DeleteDialogButtonText but is a separate constant.
    /// </summary>
    public const string DeleteButtonText = "Delete";
    public const string FilterTitleText = "Integration Filters";
    public const string SearchStringText = "Search Integrations...";
    public const string OpenButtonText = "Open";
    public const string ColorFieldLabel = "Color";
    public const string DescriptionFieldLabel = "Description";
    public const string UploadButtonText = "Upload";
    public const string UploadIconDialogTitle = "Upload Icon";
    /// <summary>
    /// Here {0} takes a field name, and unlike the integration delete title it is not wrapped in
    /// quotes.
    /// </summary>
    public const string DeleteFieldDialogTitle = "Delete {0} Field";
    public const string DeleteFieldDialogMessage = "Are you sure you would like to delete this field?";
    public const string AddFieldButtonText = "Add Field";
    public const string NoFieldsAvailableMessage = "No Fields Avaliable";
}
