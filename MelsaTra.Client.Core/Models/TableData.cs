/*
 * Ten rows a page by default. ToDictionary yields the query keys, for example Page 2 gives Page=2
 * and PageSize=10.
 */
namespace MelsaTra.Client.Core.Models;

public class TableData : ITableData
{
    public int Page { get; set; }

    public int PageSize { get; set; } = 10;

    public IDictionary<string, string> ToDictionary() => new Dictionary<string, string>
    {
        [nameof(Page)] = Page.ToString(),
        [nameof(PageSize)] = PageSize.ToString()
    };
}
