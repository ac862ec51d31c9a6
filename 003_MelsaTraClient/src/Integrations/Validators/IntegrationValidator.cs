/*
 * FluentValidation rules for IntegrationModel: Name must be non-empty and at most 50 characters,
 * and Description must be non-empty and at most 2500.
 */
using MelsaTra.Contracts.Models.Integration;
using FluentValidation;

namespace MelsaTra.Client.Integrations.Validators;

public class IntegrationValidator : AbstractValidator<IntegrationModel>
{
    public IntegrationValidator()
    {
        RuleFor(x => x.Name).NotEmpty().MaximumLength(50);
        RuleFor(x => x.Description).NotEmpty().MaximumLength(2500);
    }
}
