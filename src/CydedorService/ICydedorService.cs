/*
 * Declares the operations this service exposes. Six of them take a JSON string, and most of those
 * return a WebServiceResult wrapper. InsertCydedorBidData works on typed bid lists, and
 * AgreeCancelOrder takes an order-detail id.
 */
using Eps.Interface.Domain.Cydedor;
using System;
using System.Collections.Generic;
using System.Web;
using WonderFramework.Domain.DTO;
namespace Eps.WebService.CydedorService
{
    public interface ICydedorService
    {
        String GetKey(string functionName);
        WebServiceResult<ReMsg> CreateInquiry(string json);
        List<ResultBidMsg> InsertCydedorBidData(List<CydedorSupplierBidData> gomrosupbiddata);
        WebServiceResult<string> PricingCalibration(string json);
        WebServiceResult<string> SubmitOrder(string json);
        WebServiceResult<string> OrderGoodsReceive(string json);
        WebServiceResult<string> CancelOrder(string json);
        /// <summary>
        /// Unlike the JSON operations, this returns a resultResult rather than a WebServiceResult.
        /// </summary>
        resultResult AgreeCancelOrder(string orderDetailId);
        WebServiceResult<string> EarlyStopInquiry(string json);
    }
}
