// Stand-in for the Facebook SDK (Facebook.Unity): a sign-in that answers at once and grants a fresh access token.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public interface IAccessTokenRefreshResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public class AccessToken
	{
		public AccessToken(string tokenString, string userId, DateTime expirationTime)
		{
			TokenString = tokenString;
			UserId = userId;
			ExpirationTime = expirationTime;
		}

		public string TokenString { get; private set; }
		public string UserId { get; private set; }
		public DateTime ExpirationTime { get; private set; }

		/// <summary>The signed-in token, or null; tests may set it (e.g. an expired one).</summary>
		public static AccessToken CurrentAccessToken { get; set; }
	}

	/// <summary>How the stand-in answers a login or refresh.</summary>
	public enum LoginAnswer { Grant, Error, Cancel }

	public static class FB
	{
		/// <summary>Test switch: Grant (default) gives a fresh token; Error and Cancel give no token.</summary>
		public static LoginAnswer Answer = LoginAnswer.Grant;

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.ExpirationTime > DateTime.Now; }
		}

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			// Init finishes and calls back at once and ignores onHideUnity and authResponse,
			// whereas the SDK initialises asynchronously.
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete();
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			// permissions are ignored and the answer comes back at once from the Answer switch,
			// where the SDK shows a login dialog and calls back later.
			Result r = !IsInitialized ? new Result("FB.Init has not been called", false) : Respond();
			if (callback != null)
				callback(r);
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		public static class Mobile
		{
			/// <summary>Refreshes the current token (an error when there is none).</summary>
			public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
			{
				Result r = AccessToken.CurrentAccessToken == null ? new Result("No access token to refresh", false) : Respond();
				if (callback != null)
					callback(r);
			}
		}

		static Result Respond()
		{
			if (Answer == LoginAnswer.Error)
				return new Result("Login failed (sign-in stand-in)", false);
			if (Answer == LoginAnswer.Cancel)
				return new Result(null, true);
			AccessToken t = new AccessToken(Guid.NewGuid().ToString("N"), "local-user", DateTime.Now.AddDays(60));
			AccessToken.CurrentAccessToken = t;
			return new Result(null, false, t);
		}

		class Result : ILoginResult, IAccessTokenRefreshResult
		{
			public Result(string error, bool cancelled, AccessToken token = null)
			{
				Error = error;
				Cancelled = cancelled;
				AccessToken = token;
				Dictionary<string, object> raw = new Dictionary<string, object>();
				if (error != null)
					raw["error"] = error;
				if (cancelled)
					raw["cancelled"] = true;
				if (token != null)
				{
					raw["access_token"] = token.TokenString;
					raw["user_id"] = token.UserId;
					raw["expiration_timestamp"] = new DateTimeOffset(token.ExpirationTime).ToUnixTimeSeconds();
				}
				RawResult = JsonSerializer.Serialize(raw);
			}

			public string Error { get; private set; }
			public bool Cancelled { get; private set; }
			public string RawResult { get; private set; }
			public AccessToken AccessToken { get; private set; }
		}
	}
}
