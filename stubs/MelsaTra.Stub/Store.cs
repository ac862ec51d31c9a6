using System.Collections.Concurrent;
using System.Reflection;
using System.Text.Json;
using MelsaTra.Contracts.Models.Abstraction;

namespace MelsaTra.Stub;

/// <summary>
/// In-memory records of one type; the store gives each new record its id.
/// </summary>
public class Store<TModel, TId>(Func<TId> newId, Action<TModel, TId> setId)
    where TModel : class, IModel<TId>
    where TId : notnull
{
    private readonly ConcurrentDictionary<TId, TModel> _items = new();

    public IEnumerable<TModel> All => _items.Values;

    public TModel? Find(TId id) => _items.GetValueOrDefault(id);

    public TId Add(TModel model)
    {
        var id = newId();
        setId(model, id);
        _items[id] = model;
        return id;
    }

    public bool Replace(TId id, TModel model)
    {
        if (!_items.ContainsKey(id)) return false;
        setId(model, id);
        _items[id] = model;
        return true;
    }

    public bool Remove(TId id) => _items.TryRemove(id, out _);
}

public static class StoreEndpoints
{
    private static long _lastLongId;

    public static Store<TModel, Guid> GuidStore<TModel>() where TModel : class, IModel<Guid>
        => new(Guid.NewGuid, SetId);

    public static Store<TModel, long> LongStore<TModel>() where TModel : class, IModel<long>
        => new(() => Interlocked.Increment(ref _lastLongId), SetId);

    /// <summary>
    /// IModel declares Id read-only, so the store writes it through the model's own property.
    /// </summary>
    private static void SetId<TModel, TId>(TModel model, TId id) => typeof(TModel).GetProperty("Id")!.SetValue(model, id);

    /// <summary>
    /// The create, get, update, delete and list routes under one route; created is told of each new
    /// record. A list honours its query
    /// keys: SearchString looks in every text property, any other key that names a property must
    /// match it, and Page with PageSize answers one page as items and totalItems.
    /// </summary>
    public static RouteGroupBuilder MapStore<TModel, TId>(this IEndpointRouteBuilder app, string route, Store<TModel, TId> store,
        Func<IEnumerable<TModel>, IQueryCollection, IEnumerable<TModel>>? filter = null, Action<TModel>? created = null)
        where TModel : class, IModel<TId>
        where TId : notnull
    {
        var group = app.MapGroup(route);
        var id = typeof(TId) == typeof(Guid) ? "{id:guid}" : "{id:long}";
        group.MapGet("", (HttpRequest request) => List((filter ?? Filter)(store.All, request.Query), request.Query));
        group.MapGet(id, (TId id) => store.Find(id) is { } model ? Results.Ok(model) : Results.NotFound());
        group.MapPost("", (TModel model) =>
        {
            var newId = store.Add(model);
            created?.Invoke(model);
            return Results.Ok(new { id = newId });
        });
        group.MapPut(id, (TId id, TModel model) => store.Replace(id, model) ? Results.Ok() : Results.NotFound());
        group.MapDelete(id, (TId id) => store.Remove(id) ? Results.Ok() : Results.NotFound());
        return group;
    }

    public static IEnumerable<TModel> Filter<TModel>(IEnumerable<TModel> items, IQueryCollection query)
    {
        foreach (var (key, value) in query)
        {
            var text = value.ToString();
            if (key is "Page" or "PageSize" || string.IsNullOrEmpty(text)) continue;
            if (key.Equals("SearchString", StringComparison.OrdinalIgnoreCase))
            {
                var textProperties = typeof(TModel).GetProperties().Where(p => p.PropertyType == typeof(string)).ToList();
                items = items.Where(item => textProperties.Any(p => ((string?)p.GetValue(item))?.Contains(text, StringComparison.OrdinalIgnoreCase) == true));
                continue;
            }
            var property = typeof(TModel).GetProperty(key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (property is not null)
            {
                items = items.Where(item => string.Equals(property.GetValue(item)?.ToString(), text, StringComparison.OrdinalIgnoreCase));
            }
        }
        return items;
    }

    /// <summary>
    /// The whole list, or with Page (from 0) and PageSize the one page MudBlazor's TableData holds.
    /// </summary>
    public static IResult List<TModel>(IEnumerable<TModel> items, IQueryCollection query)
    {
        var list = items.ToList();
        if (!int.TryParse(query["Page"], out var page) || !int.TryParse(query["PageSize"], out var size))
        {
            return Results.Ok(list);
        }
        return Results.Ok(new { items = list.Skip(page * size).Take(size), totalItems = list.Count });
    }

    /// <summary>
    /// A deep copy, so what is kept does not change with what was handed out.
    /// </summary>
    public static T Copy<T>(T value) => JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(value))!;
}
