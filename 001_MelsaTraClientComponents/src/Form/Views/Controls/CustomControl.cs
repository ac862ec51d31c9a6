/*
 * Renders a control chosen at runtime by the full type name in Type and forwards every BaseControl
 * parameter to it, so the chosen control behaves as if this component's parent had placed it
 * directly.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MelsaTra.Client.Components.Form.Views.Controls
{
    public class CustomControl : BaseControl
    {
        [Parameter]
        public string Type { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.AddContent(0, FieldFragment());
        }

        public RenderFragment FieldFragment()
        {
            return builder =>
            {
                // Searches only the assembly holding this code, by a namespace-qualified name such
                // as typeof(SelectControl).FullName; an unknown name yields null, and then nothing
                // is rendered.
                var fieldType = System.Reflection.Assembly.GetExecutingAssembly().GetType(Type);
                if (fieldType != null)
                {
                    builder.OpenComponent(0, fieldType);
                    builder.AddAttribute(1, nameof(Required), Required);
                    builder.AddAttribute(2, nameof(ReadOnly), ReadOnly);
                    builder.AddAttribute(3, nameof(Label), Label);
                    builder.AddAttribute(4, nameof(Description), Description);
                    builder.AddAttribute(5, nameof(Options), Options);
                    builder.AddAttribute(6, nameof(Value), Value);
                    // Forwarded unchanged, so the inner control's edits go straight to the parent
                    // and this component's own Value is not updated.
                    builder.AddAttribute(7, nameof(ValueChanged), ValueChanged);
                    builder.CloseComponent();
                }
            };
        }
    }
}
