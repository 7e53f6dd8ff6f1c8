/*
 * Declares one ERP operation that also outputs a code through fCode.
 */
using Eps.Interface.Domain.SapDTO;



namespace Eps.WebService.ErpService
{
    public interface IErpService
    {
        string SyncAwardPriceForERP(ErpAwardPriceDTO awardPriceDTO, out string fCode);
    }
}
