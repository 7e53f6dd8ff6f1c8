using Eps.Interface.Domain.TenderingDTO;
using System.Collections.Generic;

namespace Eps.WebService.Dao
{
    /// <summary>
    /// Data access for tendering: user lookup, tender project lists and details, supplier feedback
    /// text, evaluation data and bid document template lists.
    /// </summary>
    public interface ITenderingDao
    {      
        UserDTO GetUser(string userName, string psw, int type);

        IList<TlProjectTenderDTO> GetTenderProjectList(int userID, string projectCode, string projectName);

        TlPricingProjectDTO GetTenderProjectInfo(int pricingProjectID);

        /// <summary>
        /// 修改供应商寻源反馈信息
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="projectCode"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        string UpdateSupplierAttendCaText(int userId, string projectCode, string text);

        /// <summary>
        /// 获取询价单，入围供应商报价，一次核价表
        /// </summary>
        /// <param name="pricingProjectID"></param>
        /// <returns></returns>
        TlEvaluationDTO GetTlEvaluationDTO(int pricingProjectID);

        /// <summary>
        /// 标书文件列表
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        IList<TemplateDTO> GetTemplateList(string name);
    }
}
