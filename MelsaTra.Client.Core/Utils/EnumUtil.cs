/*
 * Returns every value of enum T, as Enum.GetValues gives them.
 */
namespace MelsaTra.Client.Core.Utils;

public static class EnumUtil
{
    public static IEnumerable<T> GetValues<T>()
        where T : struct, Enum
        => Enum.GetValues<T>();
}
