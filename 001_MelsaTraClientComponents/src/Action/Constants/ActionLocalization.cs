/*
 * Holds display text for lists of action and workflow types; the {0} slots are format placeholders
 * for the type kind.
 */
namespace MelsaTra.Client.Components.Action.Constants;

internal static class ActionLocalization
{
    public const string ActionTypeLoadError = "Unable To Retrieve {0} Types";
    public const string NoActionTypesMessage = "No {0} Types Available";
    public const string SearchActionTypePlaceHolder = "Seach {0} Types...";
    public const string ActionChipText = "Actions";
    public const string WorkflowChipText = "Workflows";
}
