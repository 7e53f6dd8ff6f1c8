using System;
using System.Web;

namespace Eps.WebService.Entity
{
    /// <summary>
    /// APP用户领域实体类
    /// </summary>
    [Serializable]
    public partial class APPUser
    {
        /// <summary>
        /// （员工表）员工ID
        /// </summary>	
        public virtual int EmployeeId { get; set; }
        /// <summary>
        /// （用户表）用户ID
        /// </summary>	
        public virtual int UserId { get; set; }
        /// <summary>
        /// （用户表）登录账户
        /// </summary>	
        public virtual string UserName { get; set; }
        /// <summary>
        /// （用户表）用户密码
        /// </summary>	
        public virtual string UserPassword { get; set; }
        /// <summary>
        /// （员工表）员工姓名
        /// </summary>	
        public virtual string EmployeeName { get; set; }
        /// <summary>
        /// （员工表）邮箱
        /// </summary>	
        public virtual string EmployeeEmail { get; set; }
        /// <summary>
        /// （员工表）员工性别
        /// </summary>	
        public virtual string EmployeeGender { get; set; }
        /// <summary>
        /// 员工类型(0：内部员工，1：外部员工)
        /// </summary>	
        public virtual string EmployeeType { get; set; }
        /// <summary>
        /// 创建日期
        /// </summary>	
        public virtual DateTime CreateDate { get; set; }
        /// <summary>
        /// 公司代码
        /// </summary>	
        public virtual string CompanyCode { get; set; }
        /// <summary>
        /// 公司名称
        /// </summary>	
        public virtual string CompanyName { get; set; }
        /// <summary>
        /// 员工部门Id
        /// </summary>	
        public virtual int CompanyId { get; set; }
    }
}
