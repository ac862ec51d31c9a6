/*
 * Names the two ways an integration can be added: manually or by import.
 */
namespace MelsaTra.Client.Integrations.Enums;

public enum IntegrationAddType
{
    Manual,
    Import
}
