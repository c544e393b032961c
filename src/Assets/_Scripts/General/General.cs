using UnityEngine;

/* The store the game is built for, and what depends on it */
public static class General {

	public enum Store
	{
		AppStore,
		PlayStore,
		AmazonPaid,
		AmazonUnderground
	}

	public static Store SelectedStore;

	public static bool IsAmazon()
	{
		return SelectedStore == Store.AmazonPaid || SelectedStore == Store.AmazonUnderground;
	}

	//Platform whose columns the Parse queries read: the game uses the Android links everywhere but on Amazon
	public static string GetPlatform()
	{
		return IsAmazon() ? "Amazon" : "Android";
	}

	//cross_marketing column that orders the banners
	public static string GetBannerPriority()
	{
		return "priority" + GetPlatform();
	}

	public static float GetVersionUpdate(games_id g)
	{
		if (g == null)
			return 0;
		return IsAmazon() ? g.versionAmazon : g.versionAndroid;
	}

	//0 no update, 1 optional, 2 mandatory
	public static int GetUpdateType(games_id g)
	{
		if (g == null)
			return 0;
		return IsAmazon() ? g.updateTypeAmazon : g.updateTypeAndroid;
	}

	public static string GetBundle(games_id g)
	{
		switch (SelectedStore)
		{
		case Store.AmazonPaid:
			return g.amazon_bundle_paid;
		case Store.AmazonUnderground:
			return g.amazon_bundle;
		}
		return g.game_bundle;
	}

	//Devices with less than 1 GB of memory get the native dialogs instead of downloaded images
	public static bool IsLowEndDevice()
	{
		return SystemInfo.systemMemorySize < 1024;
	}
}
