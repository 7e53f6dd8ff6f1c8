/*
 * Declares the data queries behind the charts. Each returns a list of EchartDTO entries, and three
 * of them also report two totals through out parameters.
 */
using System;
using System.Collections.Generic;
using Eps.Interface.Domain.EchartsDTO;

namespace Eps.WebService.Dao
{
    public interface IEchartsDao
    {
        IList<EchartDTO> GetSupplierList();
        IList<EchartDTO> GetPricingList(out Double purchaseAmount, out Double assignAmount);
        IList<EchartDTO> GetContractList(out Double contractCount, out Double contractAmount);
        IList<EchartDTO> GetOrderList(out Double orderCount, out Double orderAmount);
    }
}
