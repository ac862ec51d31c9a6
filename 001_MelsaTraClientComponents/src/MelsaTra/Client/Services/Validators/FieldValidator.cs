/*
 * Validates a form field model: the label is required and capped at 50 characters, the description
 * is capped at 250, and the type is required.
 */
using FluentValidation;

namespace MelsaTra.Client.Services.Validators
{
    public class FieldValidator : AbstractValidator<Contracts.Models.Form.FieldModel>
    {
        public FieldValidator()
        {
            RuleFor(x => x.Label).NotEmpty().MaximumLength(50);
            RuleFor(x => x.Description).MaximumLength(250);
            RuleFor(x => x.Type).NotEmpty();
        }
    }
}
