/*
 * Abstract Blazor base for string-valued form controls: each subclass renders an input from these
 * shared parameters and reports edits by raising ValueChanged with the new string.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;

namespace MelsaTra.Client.Components.Form.Views.Controls
{
    public abstract class BaseControl : ComponentBase
    {
        [Parameter]
        public string Label { get; set; }

        [Parameter]
        public string Description { get; set; }

        [Parameter]
        public bool Required { get; set; }

        [Parameter]
        public bool ReadOnly { get; set; }

        [Parameter]
        public string Value { get; set; }

        [Parameter]
        public EventCallback<string> ValueChanged { get; set; }

        /// <summary>
        /// Starts empty, so forwarded Options is non-null unless a parent passes null.
        /// </summary>
        [Parameter]
        public IDictionary<string, string> Options { get; set; } = new Dictionary<string, string>();
    }
}
