// Stand-in for the Fyber ads plug-in (offer wall, rewarded video, interstitial, virtual currency): no ad network here, so a request finds an ad on a later frame, a shown ad plays to its end and a rewarded video's currency is granted; logged.
using System;
using UnityEngine;

namespace FyberPlugin
{
	public enum AdFormat
	{
		OFFER_WALL,
		REWARDED_VIDEO,
		INTERSTITIAL
	}

	public enum AdStatus
	{
		OK,
		Error
	}

	public class Fyber
	{
		internal static bool s_Started;

		readonly string m_AppId;

		string m_UserId;

		Fyber(string appId)
		{
			m_AppId = appId;
		}

		public static Fyber With(string appId)
		{
			return new Fyber(appId);
		}

		public Fyber WithUserId(string userId)
		{
			m_UserId = userId;
			return this;
		}

		public Fyber WithSecurityToken(string securityToken)
		{
			return this;
		}

		public Settings Start()
		{
			Debug.Log("[fyber] start app " + m_AppId + " user " + m_UserId);
			s_Started = true;
			return new Settings();
		}
	}

	public class Settings
	{
		public void NotifyUserOnCompletion(bool notify)
		{
			Debug.Log("[fyber] notify on completion " + notify);
		}

		public void NotifyUserOnReward(bool notify)
		{
			Debug.Log("[fyber] notify on reward " + notify);
		}
	}

	// The plug-in's answers, raised on the frame loop.
	public static class FyberCallback
	{
		public static event Action<string> NativeError;

		public static event Action<Ad> AdAvailable;

		public static event Action<AdFormat> AdNotAvailable;

		public static event Action<RequestError> RequestFail;

		public static event Action<Ad> AdStarted;

		public static event Action<AdResult> AdFinished;

		public static event Action<VirtualCurrencyResponse> VirtualCurrencySuccess;

		public static event Action<VirtualCurrencyErrorResponse> VirtualCurrencyError;

		internal static void Available(Ad ad)
		{
			AdAvailable?.Invoke(ad);
		}

		internal static void Fail(RequestError error)
		{
			RequestFail?.Invoke(error);
		}

		internal static void Started(Ad ad)
		{
			AdStarted?.Invoke(ad);
		}

		internal static void Finished(AdResult result)
		{
			AdFinished?.Invoke(result);
		}

		internal static void Currency(VirtualCurrencyResponse response)
		{
			VirtualCurrencySuccess?.Invoke(response);
		}
	}

	public class RequestError
	{
		public string Description { get; internal set; }
	}

	public class VirtualCurrencyResponse
	{
		public double DeltaOfCoins { get; internal set; }

		public string LatestTransactionId { get; internal set; }

		public string CurrencyId { get; internal set; }

		public string CurrencyName { get; internal set; }
	}

	public class VirtualCurrencyErrorResponse
	{
		public string Type { get; internal set; }

		public string Code { get; internal set; }

		public string Message { get; internal set; }
	}

	public class AdResult
	{
		public AdStatus Status { get; internal set; }

		public AdFormat AdFormat { get; internal set; }

		public string Message { get; internal set; }
	}

	public class Ad
	{
		readonly VirtualCurrencyRequester m_Currency;

		internal Ad(AdFormat format, VirtualCurrencyRequester currency)
		{
			AdFormat = format;
			m_Currency = currency;
		}

		public AdFormat AdFormat { get; private set; }

		// Plays the ad: started on the next frame, finished by the player a second later; a rewarded video
		// then gets its currency.
		public void Start()
		{
			Debug.Log("[fyber] " + AdFormat + " start");
			DeviceLoop.Post(() => FyberCallback.Started(this));
			DeviceLoop.Post(() =>
			{
				string message = AdFormat == AdFormat.INTERSTITIAL ? "ReasonUserClosedAd" : "CLOSE_FINISHED";
				Debug.Log("[fyber] " + AdFormat + " finished: " + message);
				FyberCallback.Finished(new AdResult { Status = AdStatus.OK, AdFormat = AdFormat, Message = message });
				if (m_Currency != null)
					m_Currency.Grant();
			}, 30);
		}
	}

	public interface RequestCallback
	{
	}

	public abstract class Requester<TRequester, TCallback>
	{
		internal abstract AdFormat Format { get; }

		internal virtual VirtualCurrencyRequester Currency
		{
			get { return null; }
		}

		// Finds an ad on a later frame; fails when the plug-in was not started.
		public void Request()
		{
			Debug.Log("[fyber] request " + Format);
			DeviceLoop.Post(() =>
			{
				if (!Fyber.s_Started)
					FyberCallback.Fail(new RequestError { Description = "Fyber not started" });
				else
					FyberCallback.Available(new Ad(Format, Currency));
			});
		}
	}

	public class OfferWallRequester : Requester<OfferWallRequester, RequestCallback>
	{
		internal override AdFormat Format
		{
			get { return AdFormat.OFFER_WALL; }
		}

		public static OfferWallRequester Create()
		{
			return new OfferWallRequester();
		}
	}

	public class InterstitialRequester : Requester<InterstitialRequester, RequestCallback>
	{
		internal override AdFormat Format
		{
			get { return AdFormat.INTERSTITIAL; }
		}

		public static InterstitialRequester Create()
		{
			return new InterstitialRequester();
		}
	}

	public class RewardedVideoRequester : Requester<RewardedVideoRequester, RequestCallback>
	{
		VirtualCurrencyRequester m_Currency;

		internal override AdFormat Format
		{
			get { return AdFormat.REWARDED_VIDEO; }
		}

		internal override VirtualCurrencyRequester Currency
		{
			get { return m_Currency; }
		}

		public static RewardedVideoRequester Create()
		{
			return new RewardedVideoRequester();
		}

		public RewardedVideoRequester WithVirtualCurrencyRequester(VirtualCurrencyRequester requester)
		{
			m_Currency = requester;
			return this;
		}
	}

	// Asks the ad network for the currency earned since the last ask: the reward of one finished video.
	public class VirtualCurrencyRequester
	{
		// The reward of one video, as set up for the app on the ad network.
		const double RewardPerVideo = 100;

		static int s_Transactions;

		public static VirtualCurrencyRequester Create()
		{
			return new VirtualCurrencyRequester();
		}

		internal void Grant()
		{
			VirtualCurrencyResponse response = new VirtualCurrencyResponse
			{
				DeltaOfCoins = RewardPerVideo,
				LatestTransactionId = "txn-" + DateTime.UtcNow.Ticks + "-" + ++s_Transactions,
				CurrencyId = "RCASH",
				CurrencyName = "RCash"
			};
			DeviceLoop.Post(() =>
			{
				Debug.Log("[fyber] currency " + response.DeltaOfCoins + " " + response.CurrencyId + " transaction " + response.LatestTransactionId);
				FyberCallback.Currency(response);
			});
		}
	}
}
