/*
 * Adds available, picked and outstanding counts and a location bin to oQuoteItemsFinal.
 */
namespace framework_business.objects.custom
{
    public class oPurchaseOrderPickingSlipQuoteItemFinal : oQuoteItemsFinal
    {
        public int Available { get; set; }
        public int Picked { get; set; }
        public int Outstanding { get; set; }
        public string LocationBin { get; set; }
    }
}
