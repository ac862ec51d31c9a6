/*
 * Turns a new FluentValidation validator for TModel into an IValidatorDecorator used by form
 * fields.
 */
using FluentValidation;
using MelsaTra.Client.Core.Validation;

namespace MelsaTra.Client.Core.Services.Shared;

public interface IValidatorFactory
{
    IValidatorDecorator GetValidator<TValidator, TModel>()
        where TValidator : IValidator<TModel>, new();
}
