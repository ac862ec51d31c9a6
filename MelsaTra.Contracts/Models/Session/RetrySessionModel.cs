/*
 * Retry request that holds nothing but the FromStart flag.
 */
namespace MelsaTra.Contracts.Models.Session;

public class RetrySessionModel
{
    public bool FromStart { get; set; }
}
