/*
 * Declares data access for online pricing projects: suppliers, bids, quotes and tax rates, plus
 * inserts and updates of the same records. Most members are keyed by a project id, and several
 * also take a supplier-source value to narrow results.
 */
using System.Collections.Generic;
using Eps.WebService.Entity;
namespace Eps.WebService.Dao
{
    public interface ICydedorServiceDao
    {
        OnlinePricingProject GetOnlinePricingProject(string ClientInquiryId, int InquiryId);
        IList<OnlinePriProSup> GetOnlinePriProSupList(int projectId);
        IList<BidQuoteDto> GetBidQuoteDTOList(int projectId, int supplierSource);
        IList<OnlinePriProBid> GetBidList(int projectId);
        int GetOnlineBidCount(int projectId);
        List<int> GetOnlineQuoteCount(int projectId, int suppliersource);
        IList<OnlineSupQuote> GetOnlineSupQuoteList(int projectId, int supplierSource);
        IList<OnlinePriProSBidDTO> GetOnlineBidData(int projectId, int suppliersource);
        IList<TaxRate> GetTaxValueList();
        /// <summary>
        /// Returns the quote total as a double and also reports a bid count through the out
        /// parameter.
        /// </summary>
        double GetQuoteTotalPrice(int projectId, int onlinesupquoteid, out int bidcount);
        void InsertOnlinePriProSup(List<OnlinePriProSup> list);
        void InsertSupAttendAndQuote(List<OnlinePriProSupAttend> list, int projectid, int QuoteType, int projectCurrencyId, int bidcount);
        /// <summary>
        /// Takes rows to insert plus a separate list of bid DTOs, the same DTO type that
        /// GetOnlineBidData returns.
        /// </summary>
        void InsertOnlinePriProSBidQuote(List<OnlinePriProSBidQuote> list, List<OnlinePriProSBidDTO> updatelist);
        void UpdateOnlineSupQuote(OnlineSupQuote onlineSupQuote);
        void UpdateOrder(Eps.Interface.Domain.Cydedor.OrderInfo oi, int orderid);
    }
}
