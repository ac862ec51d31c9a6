/*
 * Renders a loading placeholder: one MudItem holding ItemCount wave-animated MudPaper rows, each
 * 80px high with a 50px circular skeleton centered inside. No data is bound; the count parameter
 * alone decides how many rows appear. The nested RenderFragments build the item, then each row,
 * then the circle within it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace MelsaTra.Client.Components.Shared.Views
{
    public class ItemSkeletonList : ComponentBase
    {
        [Parameter]
        public int ItemCount { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudItem>(0);
            builder.AddComponentParameter(1, nameof(MudItem.Class), "align-center justify-center");
            builder.AddAttribute(2, nameof(MudItem.ChildContent), (RenderFragment)(builder2 =>
            {
                // An ItemCount of 3 gives three rows; zero or a negative count skips the loop and
                // leaves an empty MudItem.
                for (int i = 0; i < ItemCount; i++)
                {
                    // Every row reuses sequence 3, as loops in render trees do. Without keys, rows
                    // are matched by position when ItemCount changes.
                    builder2.OpenComponent<MudPaper>(3);
                    builder2.AddComponentParameter(4, nameof(MudPaper.Height), "80px");
                    // The 14px bottom margin spaces the stacked rows apart.
                    builder2.AddComponentParameter(5, "style", "margin-bottom:14px;");
                    builder2.AddComponentParameter(6, nameof(MudPaper.Class), "mud-skeleton mud-skeleton-wave rounded-xl d-flex align-center justify-center mud-width-full py-8 action-item");
                    builder2.AddAttribute(7, nameof(MudPaper.ChildContent), (RenderFragment)(builder3 =>
                    {
                        // Equal 50px height and width keep the circle round.
                        builder3.OpenComponent<MudSkeleton>(8);
                        builder3.AddComponentParameter(9, nameof(MudSkeleton.SkeletonType), SkeletonType.Circle);
                        builder3.AddComponentParameter(10, nameof(MudSkeleton.Animation), Animation.Wave);
                        builder3.AddComponentParameter(11, nameof(MudSkeleton.Height), "50px");
                        builder3.AddComponentParameter(12, nameof(MudSkeleton.Width), "50px");
                        builder3.CloseComponent();
                    }));
                    builder2.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }
    }
}
