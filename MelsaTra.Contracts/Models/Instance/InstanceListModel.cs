/*
 * List-row form of an instance, holding only its Guid id and name.
 */
using MelsaTra.Contracts.Models.Abstraction;

namespace MelsaTra.Contracts.Models.Instance;

public class InstanceListModel : IModel<Guid>
{
    public Guid Id { get; set; }

    public string Name { get; set; } = string.Empty;
}
