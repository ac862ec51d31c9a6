/*
 * Serves triggers from "api/v1/triggers" with Guid keys, and adds no calls of its own; all
 * behaviour comes from the generic ApiService base.
 */
using System.Diagnostics.CodeAnalysis;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Services.Api.Abstraction;
using MelsaTra.Contracts.Models.Trigger;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Services.Api.Services
{
	public class TriggerApiService : ApiService<TriggerModel, Guid>, ITriggerApiService
	{
		public override string Route => "api/v1/triggers";
		public override string Name => "Trigger";

		/// <summary>
		/// The trigger's Name is given to the base class as its display name.
		/// </summary>
		public override string GetModelName(TriggerModel model) => model.Name;

		public TriggerApiService(
			[NotNull] IModelEvents<TriggerModel> modelChanged,
			[NotNull] HttpClient httpClient,
			[NotNull] IStringLocalizer<TriggerApiService> localizer,
			[NotNull] ISnackbar snackbar) : base(modelChanged, httpClient, localizer, snackbar)
		{
		}
	}
}
