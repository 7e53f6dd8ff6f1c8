using System.Collections.Generic;

namespace Eps.WebService.ErpService
{
    /// <summary>
    /// 定价结果写ERP（TIPTOP apmi255）：主档pmi_file
    /// </summary>
    public class ErpAwardPriceDTO
    {
        public string pmi09 { get; set; }
        public string pmi03 { get; set; }
        public string pmi08 { get; set; }
        public string pmi04 { get; set; }
        public string pmi05 { get; set; }
        public string one { get; set; }
        public string pmiplant { get; set; }
        public string ta_pmi001 { get; set; }
        public IList<ErpAwardPriceDetailDTO> ErpAwardPriceDetail { get; set; }
        public IList<ErpAwardPriceDetail2DTO> ErpAwardPriceDetail2 { get; set; }
    }

    /// <summary>
    /// 定价结果明细pmj_file
    /// </summary>
    public class ErpAwardPriceDetailDTO
    {
        public string pmj03 { get; set; }
        public string ta_pmj003 { get; set; }
        public string pmj05 { get; set; }
        public string pmj07 { get; set; }
        public string pmj07t { get; set; }
    }

    /// <summary>
    /// 定价结果分配明细pmr_file
    /// </summary>
    public class ErpAwardPriceDetail2DTO
    {
        public string pmi03a { get; set; }
        public string pmr03 { get; set; }
        public string Pmr04 { get; set; }
        public string pmj05 { get; set; }
        public string pmj05t { get; set; }
    }
}
