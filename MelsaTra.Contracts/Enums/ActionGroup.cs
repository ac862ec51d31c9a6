namespace MelsaTra.Contracts.Enums;

/// <summary>
/// The kind of action a diagram offers.
/// </summary>
public enum ActionGroup
{
    Actions,
    Workflows
}
