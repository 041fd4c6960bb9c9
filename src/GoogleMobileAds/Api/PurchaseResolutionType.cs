namespace GoogleMobileAds.Api
{
	/// <summary>
	/// The outcome of a purchase, as ICustomInAppPurchase.RecordResolution reports it.
	/// </summary>
	public enum PurchaseResolutionType
	{
		Succeeded,
		Failed,
		Cancelled
	}
}
