using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MelsaTra.Client.Core.LazyLoading.Components;

/// <summary>
/// Renders the component whose full type name is Component, found among the loaded assemblies,
/// with Parameters; an unknown name renders nothing.
/// </summary>
public class LazyComponent : ComponentBase
{
    [Parameter]
    public string Component { get; set; } = string.Empty;

    [Parameter]
    public IDictionary<string, object?> Parameters { get; set; } = new Dictionary<string, object?>();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var type = AppDomain.CurrentDomain.GetAssemblies()
            .Select(assembly => assembly.GetType(Component))
            .FirstOrDefault(found => found is not null);
        if (type is null) return;

        builder.OpenComponent(0, type);
        foreach (var parameter in Parameters)
        {
            builder.AddComponentParameter(1, parameter.Key, parameter.Value);
        }
        builder.CloseComponent();
    }
}
