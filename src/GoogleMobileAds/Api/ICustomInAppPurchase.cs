/*
 * Pairs a purchase that exposes ProductId and RecordResolution with a processor interface that
 * receives such purchases.
 */
namespace GoogleMobileAds.Api
{
	public interface ICustomInAppPurchase
	{
		string ProductId { get; }

		// Bridge method to record resolution
		void RecordResolution(PurchaseResolutionType resolution);
	}
    
    public interface ICustomInAppPurchaseProcessor
	{
		void ProcessInAppPurchase(ICustomInAppPurchase purchase);
	}
}
