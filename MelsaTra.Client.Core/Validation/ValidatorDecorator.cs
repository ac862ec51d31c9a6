using FluentValidation;

namespace MelsaTra.Client.Core.Validation;

public class ValidatorDecorator<TModel>(IValidator<TModel> validator) : IValidatorDecorator
{
    /// <summary>
    /// Validates the one property a form field is bound to; the field may name it by a path such
    /// as "Field.Label", of which the last part is the model's property.
    /// </summary>
    public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        var result = await validator.ValidateAsync(ValidationContext<TModel>.CreateWithOptions(
            (TModel)model, options => options.IncludeProperties(propertyName.Split('.')[^1])));
        return result.Errors.Select(error => error.ErrorMessage);
    };
}
