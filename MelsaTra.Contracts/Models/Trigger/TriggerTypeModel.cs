/*
 * Trigger type record with a Guid id and a name.
 */
using MelsaTra.Contracts.Models.Abstraction;

namespace MelsaTra.Contracts.Models.Trigger;

public class TriggerTypeModel : IModel<Guid>
{
    public Guid Id { get; set; }

    public string Name { get; set; } = string.Empty;
}
