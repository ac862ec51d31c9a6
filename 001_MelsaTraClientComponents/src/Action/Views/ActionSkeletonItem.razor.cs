/*
 * Renders one loading placeholder the size of an ActionItem tile: a wave-animated skeleton line
 * above a 150px rounded paper with a circular skeleton in its centre. It takes no parameters.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace MelsaTra.Client.Components.Action.Views;

public class ActionSkeletonItem : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "Class", "align-center justify-center");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudSkeleton>(3);
            item.AddComponentParameter(4, "Class", "ma-2");
            item.AddComponentParameter(5, "Animation", Animation.Wave);
            item.CloseComponent();

            item.OpenComponent<MudPaper>(7);
            item.AddComponentParameter(8, "Height", "150px");
            item.AddComponentParameter(9, "Width", "150px");
            // The mud-skeleton wave classes animate the paper itself, and action-item together
            // with the 150px size keeps the placeholder the same shape as a real tile.
            item.AddComponentParameter(10, "Class", "mud-skeleton mud-skeleton-wave rounded-xl d-flex align-center justify-center mud-width-full py-8 action-item");
            item.AddAttribute(11, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudSkeleton>(12);
                // The 50px circle stands where a real tile shows its icon.
                paper.AddComponentParameter(13, "SkeletonType", SkeletonType.Circle);
                paper.AddComponentParameter(14, "Animation", Animation.Wave);
                paper.AddComponentParameter(15, "Height", "50px");
                paper.AddComponentParameter(16, "Width", "50px");
                paper.CloseComponent();
            }));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
