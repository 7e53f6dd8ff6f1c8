/*
 * Shapes read by the tendering tool: the logged-in user, one list item per tender section, the
 * full project detail with its template view link, the evaluation record tying a pricing project
 * to a template, and a template file entry. The list and detail types keep ProjectId and the type
 * and style codes as strings, while TlEvaluationDTO uses int ids, so linking
 * OnlinePricingProjectId to ProjectId needs a conversion.
 */
namespace Eps.Interface.Domain.TenderingDTO
{
    /// <summary>
    /// 招标工具登录用户
    /// </summary>
    public class UserDTO
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string EmployeeName { get; set; }
    }

    /// <summary>
    /// 标段（招标定价项目）列表项
    /// </summary>
    public class TlProjectTenderDTO
    {
        /// <summary>
        /// The same fields as the first members of TlPricingProjectDTO, which adds organisation,
        /// contact, tender and bidding-form details.
        /// </summary>
        public string ProjectId { get; set; }
        public string ProjectCode { get; set; }
        public string ProjectName { get; set; }
        public string EvaluationType { get; set; }
        public string TenderType { get; set; }
        public string TenderStyle { get; set; }
    }

    /// <summary>
    /// 招标项目详细信息
    /// </summary>
    public class TlPricingProjectDTO
    {
        public string ProjectId { get; set; }
        public string ProjectCode { get; set; }
        public string ProjectName { get; set; }
        public string OrgNameDesc { get; set; }
        public string ProjectInfoCode { get; set; }
        public string ProjectInfoName { get; set; }
        public string ProjectContact { get; set; }
        public string ContactMobile { get; set; }
        public string EvaluationType { get; set; }
        public string TenderCode { get; set; }
        public string TenderName { get; set; }
        public string TenderType { get; set; }
        public string TenderStyle { get; set; }
        public string BiddingForm { get; set; }
        /// <summary>
        /// 评标模板查看地址
        /// </summary>
        public string ImgUrl { get; set; }
    }

    /// <summary>
    /// 项目的评标（报价）信息
    /// </summary>
    public class TlEvaluationDTO
    {
        /// <summary>
        /// All three ids are ints, so missing values read as 0 rather than null.
        /// </summary>
        public int OnlineEvaluationId { get; set; }
        public int OnlinePricingProjectId { get; set; }
        public int EvaluationTemplateId { get; set; }
    }

    /// <summary>
    /// 标书模板文件
    /// </summary>
    public class TemplateDTO
    {
        /// <summary>
        /// TemplateName and DocumentName are separate fields, so the stored file name and the name
        /// shown for it may differ.
        /// </summary>
        public string TemplateName { get; set; }
        public string TemplateUrl { get; set; }
        public string DocumentName { get; set; }
    }
}
