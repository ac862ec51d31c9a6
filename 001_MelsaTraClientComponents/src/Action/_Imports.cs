/*
 * Declares an empty component with no parameters and no markup.
 */
using Microsoft.AspNetCore.Components;

namespace MelsaTra.Client.Components.Action;

public class _Imports : ComponentBase
{
}
