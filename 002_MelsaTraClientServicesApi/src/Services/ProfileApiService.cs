/*
 * Manages the signed-in user's own profile against "api/v1/profile", using the HTTP client held by
 * BaseProfileApiService. SetActive sends a user model that carries only an id to "/active". Update
 * sends the full model, confirms it with a snackbar and raises the shared UserModel change event
 * so that listeners can reload. Both methods return an IResult instead of throwing.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Json;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Services.Api;
using MelsaTra.Contracts.Models.Users;
using MelsaTra.Contracts.Services.Wrapper;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Services.Api.Services
{
	public class ProfileApiService : BaseProfileApiService, IProfileApiService
	{
		/// <summary>
		/// These three dependencies are kept here because the base class only receives the HTTP
		/// client.
		/// </summary>
		private readonly IStringLocalizer<ProfileApiService> _localizer;
		private readonly IModelEvents<UserModel> _changed;
		private readonly ISnackbar _snackbar;

		private const string UnableToUpdateErrorMessage = "Unable to update your profile";

		private const string ProfileUpdatedMessage = "Profile updated";
		private string Route => "api/v1/profile";

		public ProfileApiService(
			[NotNull] ISnackbar snackbar,
			[NotNull] IModelEvents<UserModel> modelEvents,
			[NotNull] IStringLocalizer<ProfileApiService> localizer,
			[NotNull] HttpClient httpClient
			) : base(httpClient)
		{
			// Each dependency is checked eagerly, so a missing service fails when the object is
			// built rather than on first use.
			_localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
			_changed = modelEvents ?? throw new ArgumentNullException(nameof(modelEvents));
			_snackbar = snackbar ?? throw new ArgumentNullException(nameof(snackbar));
		}

		public async Task<IResult> SetActive(Guid tokenId)
		{
			try
			{
				string url = Route + "/active";
				// Only Id is set; the token id travels in the Id field of an otherwise empty
				// UserModel.
				UserModel profileModel = new() { Id = tokenId };
				HttpResponseMessage response = await _httpClient.PutAsJsonAsync(url, profileModel);
				// A non-success status throws here and lands in the general catch below.
				response.EnsureSuccessStatusCode();
				return Result.Success();
			}
			catch (AccessTokenNotAvailableException exception)
			{
				exception.Redirect();
				return Result.Fail(exception.Message);
			}
			catch (Exception exception)
			{
				// SetActive failures show no snackbar; the caller only gets the failed Result.
				return Result.Fail(exception.Message);
			}
		}

		public async Task<IResult> Update(UserModel model)
		{
			try
			{
				// The user id goes in the path as well as in the body, e.g. "api/v1/profile/"
				// followed by the Guid.
				string url = Route + "/" + model.Id;
				HttpResponseMessage response = await _httpClient.PutAsJsonAsync(url, model);
				response.EnsureSuccessStatusCode();

				_snackbar.Add(_localizer.GetString(ProfileUpdatedMessage), Severity.Info);

				// The change event fires only after the server accepts the update and the snackbar
				// is queued.
				_changed.InvokeModelsChanged();

				return Result.Success();
			}
			catch (AccessTokenNotAvailableException exception)
			{
				exception.Redirect();
				return Result.Fail(exception.Message);
			}
			catch (Exception exception)
			{
				_snackbar.Add(_localizer.GetString(UnableToUpdateErrorMessage), Severity.Error);
				return Result.Fail(exception.Message);
			}
		}
	}
}
