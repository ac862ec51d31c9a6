/*
 * Renders a rounded MudAvatar that shows the image at IconUrl. Once that image fails to load, it
 * shows the upper-cased first letter of Name on a Color background instead. The img onerror
 * handler sets a private flag. ComponentBase re-renders after the event, so the next render takes
 * the letter branch. Clicks on either branch call HandleExecute on Command with a null argument.
 */
using MelsaTra.Client.Core.MVVM.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System;
using System.Windows.Input;

namespace MelsaTra.Client.Components.Shared.Views
{
    public class Avatar : ComponentBase
    {
        [Parameter]
        public ICommand? Command { get; set; }

        [Parameter]
        public string? Color { get; set; }

        [Parameter]
        public string? Name { get; set; }

        [Parameter]
        public string? IconUrl { get; set; }

        [Parameter]
        public Size Size { get; set; } = Size.Large;

        private bool ImageHasError = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Only OnImageError sets this flag and nothing clears it, so after one failed image
            // the letter avatar stays, even if IconUrl later changes.
            if (ImageHasError)
            {
                builder.OpenComponent<MudAvatar>(0);
                builder.AddComponentParameter(1, nameof(MudAvatar.Rounded), true);
                builder.AddComponentParameter(2, nameof(MudAvatar.Size), Size);
                builder.AddComponentParameter(3, nameof(MudAvatar.Style), AvatarStyle);
                // Command must be set before a click, because the handler calls it without a null
                // check.
                builder.AddComponentParameter(4, "onclick", (System.Action)(() => Command!.HandleExecute(null)));
                builder.AddAttribute(5, nameof(MudAvatar.ChildContent), (RenderFragment)(builder2 =>
                {
                    builder2.AddContent(6, AvatarLetter);
                }));
                builder.CloseComponent();
            }
            else
            {
                // Sequence numbers continue from 7, so the renderer treats the two branches as
                // different frames and replaces one with the other rather than patching it.
                builder.OpenComponent<MudAvatar>(7);
                builder.AddComponentParameter(8, nameof(MudAvatar.Rounded), true);
                builder.AddComponentParameter(9, nameof(MudAvatar.Size), Size);
                builder.AddComponentParameter(10, "onclick", (System.Action)(() => Command!.HandleExecute(null)));
                builder.AddAttribute(11, nameof(MudAvatar.ChildContent), (RenderFragment)(builder2 =>
                {
                    builder2.OpenElement(12, "img");
                    builder2.AddAttribute(13, "src", IconUrl);
                    builder2.AddAttribute(14, "class", "mud-image object-fill object-center");
                    // Fires when the browser cannot load src, including when IconUrl is null or
                    // empty.
                    builder2.AddAttribute(15, "onerror", (System.Action)(() => OnImageError()));
                    builder2.CloseElement();
                }));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Color is inserted as is, so "#1976d2" gives "background-color: #1976d2". Only the letter
        /// branch uses this style.
        /// </summary>
        private string AvatarStyle => $"background-color: {Color}";

        /// <summary>
        /// Name must be non-null and non-empty or this throws; "maria" gives "M".
        /// </summary>
        public string AvatarLetter => Name!.ToUpper().Substring(0, 1);

        public void OnImageError()
        {
            ImageHasError = true;
        }
    }
}
