/*
 * Full instance: the list-row fields plus the id of its integration.
 */
namespace MelsaTra.Contracts.Models.Instance;

public class InstanceModel : InstanceListModel
{
    public Guid IntegrationId { get; set; }
}
