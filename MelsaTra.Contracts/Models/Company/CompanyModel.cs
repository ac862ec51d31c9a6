/*
 * A company keyed by Guid, with a name that is empty by default.
 */
using MelsaTra.Contracts.Models.Abstraction;

namespace MelsaTra.Contracts.Models.Company;

public class CompanyModel : IModel<Guid>
{
    public Guid Id { get; set; }

    public string Name { get; set; } = string.Empty;
}
