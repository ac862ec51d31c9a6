/*
 * Names the tabs of an integration detail view, valued 0 through 3 in declared order.
 */
namespace MelsaTra.Client.Integrations.Enums;

public enum IntegrationDetailTabs
{
    Detail,
    Flows,
    Publishes,
    Fields
}
