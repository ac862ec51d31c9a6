/*
 * Body for creating a publish: the integration's id and the publish name.
 */
namespace MelsaTra.Contracts.Models.Integration;

public class CreatePublishModel
{
    public Guid IntegrationId { get; set; }

    public string Name { get; set; } = string.Empty;
}
