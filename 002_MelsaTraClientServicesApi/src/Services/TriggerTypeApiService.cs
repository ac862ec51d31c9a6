/*
 * Serves trigger types from "api/v1/triggertypes" with Guid keys, relying entirely on the generic
 * ApiService base.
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
	public class TriggerTypeApiService : ApiService<TriggerTypeModel, Guid>, ITriggerTypeApiService
	{
		public TriggerTypeApiService(
			[NotNull] IModelEvents<TriggerTypeModel> modelChanged,
			[NotNull] HttpClient httpClient,
			[NotNull] IStringLocalizer<TriggerTypeApiService> localizer,
			[NotNull] ISnackbar snackbar) : base(modelChanged, httpClient, localizer, snackbar)
		{
		}

		/// <summary>
		/// Unlike the other services, this one does not override GetModelName, so the base class
		/// keeps its own version.
		/// </summary>
		public override string Route => "api/v1/triggertypes";
		public override string Name => "Trigger Types";
	}
}
