/*
 * Defines a Blazor component whose render tree is empty, so it renders nothing.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MelsaTra.Client.Components.Form.Views
{
    public class _Imports : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
        }
    }
}
