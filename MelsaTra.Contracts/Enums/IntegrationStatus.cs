namespace MelsaTra.Contracts.Enums;

/// <summary>
/// An integration is Published while one of its publishes is current.
/// </summary>
public enum IntegrationStatus
{
    Draft,
    Published
}
