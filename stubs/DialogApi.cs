// Stand-in for the purchase dialog (Dialog_API.DialogAPI), a billing service: it answers unpaid
// unless a caller sets Paid, and records the feature it was asked to offer and whether the
// buy-now context was allowed for that offer.
namespace Dialog_API
{
    public enum preBuyNowFeatures { CHECK_ALL_PROS }

    public class DialogAPI
    {
        public static DialogAPI Instance = new DialogAPI();
        public bool Paid;
        public bool CanShowBuyNowContext = true;
        public ManagedInterfaces.EnumTormeraFeatures? Offered;
        public bool OfferedWithBuyNow;

        /// <summary>An unpaid user is shown the pre-buy dialog.</summary>
        public void ShowPreBuyDialog(preBuyNowFeatures features, out bool showDialog) => showDialog = !Paid;

        public void featureUnavailable(ManagedInterfaces.EnumTormeraFeatures feature)
        {
            Offered = feature;
            OfferedWithBuyNow = CanShowBuyNowContext;
        }
    }
}
