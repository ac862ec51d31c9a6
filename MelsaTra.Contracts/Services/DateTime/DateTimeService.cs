/*
 * Implements IDateTimeService by returning the system clock's current UTC time.
 */
namespace MelsaTra.Contracts.Services.DateTime;

public class DateTimeService : IDateTimeService
{
    public System.DateTime GetUtcNow() => System.DateTime.UtcNow;
}
