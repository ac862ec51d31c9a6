/*
 * A result that also carries Data; T is covariant, so IResult<Derived> converts to IResult<Base>.
 */
namespace MelsaTra.Contracts.Services.Wrapper;

public interface IResult<out T> : IResult
{
    T Data { get; }
}
