/*
 * Renders a fixed count of ActionSkeletonItem placeholders with no parameters. ActionList shows
 * them while loading.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MelsaTra.Client.Components.Action.Views;

public class ActionSkeletonList : ComponentBase
{
    private const int SkeletonCount = 14;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        for (var i = 0; i < SkeletonCount; i++)
        {
            // Reusing sequence 0 is correct here because every iteration comes from the same
            // source position.
            builder.OpenComponent<ActionSkeletonItem>(0);
            builder.CloseComponent();
        }
    }
}
