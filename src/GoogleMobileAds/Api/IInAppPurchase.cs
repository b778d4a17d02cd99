/*
 * Interfaces pairing an app-supplied purchase handler with the result it receives once a purchase
 * finishes.
 */
namespace GoogleMobileAds.Api
{
  public interface IInAppPurchaseHandler {
    void OnInAppPurchaseFinished(IInAppPurchaseResult result);
    bool IsValidPurchase(string sku);
    string AndroidPublicKey { get; }
  }

  public interface IInAppPurchaseResult {
    void FinishPurchase();
    string ProductId { get; }
  }
}
