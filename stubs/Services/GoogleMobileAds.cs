// Stand-in for the GoogleMobileAds plug-in (banner and interstitial ads): no ad network here, so a load succeeds on a later frame and a shown ad is logged and closed by the player.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top,
		Bottom
	}

	public class AdSize
	{
		public static readonly AdSize MediumRectangle = new AdSize(300, 250);

		readonly int m_Width;

		readonly int m_Height;

		AdSize(int width, int height)
		{
			m_Width = width;
			m_Height = height;
		}

		public override string ToString()
		{
			return m_Width + "x" + m_Height;
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId)
			{
				return this;
			}

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class BannerView
	{
		readonly string m_AdUnitId;

		bool m_Destroyed;

		public event EventHandler<EventArgs> AdLoaded;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			m_AdUnitId = adUnitId;
			Debug.Log("[ads] banner " + adUnitId + " " + adSize + " at " + position);
		}

		// The ad network isn't there: the load succeeds on a later frame, unless the banner was destroyed.
		public void LoadAd(AdRequest request)
		{
			Debug.Log("[ads] banner " + m_AdUnitId + " load");
			DeviceLoop.Post(() =>
			{
				if (m_Destroyed)
					return;
				Debug.Log("[ads] banner " + m_AdUnitId + " loaded");
				AdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public void Show()
		{
			Debug.Log("[ads] banner " + m_AdUnitId + " show");
		}

		public void Hide()
		{
			Debug.Log("[ads] banner " + m_AdUnitId + " hide");
		}

		public void Destroy()
		{
			m_Destroyed = true;
			Debug.Log("[ads] banner " + m_AdUnitId + " destroyed");
		}
	}

	public class InterstitialAd
	{
		readonly string m_AdUnitId;

		bool m_Loaded;

		bool m_Destroyed;

		public event EventHandler<EventArgs> AdLoaded;

		public event EventHandler<EventArgs> AdFailedToLoad;

		public event EventHandler<EventArgs> AdClosing;

		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId)
		{
			m_AdUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("[ads] interstitial " + m_AdUnitId + " load");
			DeviceLoop.Post(() =>
			{
				if (m_Destroyed)
					return;
				m_Loaded = true;
				Debug.Log("[ads] interstitial " + m_AdUnitId + " loaded");
				AdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded()
		{
			return m_Loaded;
		}

		// Shown, then closed by the player on a later frame.
		public void Show()
		{
			if (!m_Loaded || m_Destroyed)
				return;
			m_Loaded = false;
			Debug.Log("[ads] interstitial " + m_AdUnitId + " shown");
			DeviceLoop.Post(() =>
			{
				Debug.Log("[ads] interstitial " + m_AdUnitId + " closed");
				AdClosing?.Invoke(this, EventArgs.Empty);
				AdClosed?.Invoke(this, EventArgs.Empty);
			}, 30);
		}

		public void Destroy()
		{
			m_Destroyed = true;
			m_Loaded = false;
			Debug.Log("[ads] interstitial " + m_AdUnitId + " destroyed");
		}
	}
}
