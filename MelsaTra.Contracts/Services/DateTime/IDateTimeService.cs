/*
 * Source of the current UTC time, exposed through a single GetUtcNow method.
 */
namespace MelsaTra.Contracts.Services.DateTime;

public interface IDateTimeService
{
    System.DateTime GetUtcNow();
}
