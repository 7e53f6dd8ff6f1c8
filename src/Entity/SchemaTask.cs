using System;

namespace Eps.WebService.Entity
{
    /// <summary>
    /// 预算主表WebService领域实体类
    /// </summary>
    public class SchemaTask
    {
        /// <summary>
        /// Parameterless constructor, so the type can be built with no arguments. Every property
        /// then holds its type default: 0 for ints, null for strings and DateTime.MinValue for
        /// dates. That puts RunStatus at EnumRunStatus.Draft and InvokeType at
        /// InvokeTypeEnum.Spring.
        /// </summary>
        public SchemaTask()
        {
        }

        #region 属性
        /// <summary>
        /// 预算定义ID
        /// </summary>
        public virtual int SchemaTaskId { get; set; }
        /// <summary>
        /// 预算名称
        /// </summary>	
        public virtual string TaskName { get; set; }
        /// <summary>
        /// 任务描述
        /// </summary>	
        public virtual string TaskDesc { get; set; }
        /// <summary>
        /// 任务SPRINGID
        /// </summary>	
        public virtual string TaskSpringId { get; set; }
        /// <summary>
        /// 任务方法名
        /// </summary>	
        public virtual string TaskMethodName { get; set; }
        /// <summary>
        /// 预期日期
        /// </summary>	
        public virtual System.DateTime TaskWishTime { get; set; }
        /// <summary>
        /// 最近执行时间
        /// </summary>	
        public virtual System.DateTime TaskLastTime { get; set; }
        /// <summary>
        /// 重复类型
        /// </summary>	
        public virtual int RecycleType { get; set; }
        /// <summary>
        /// 任务类型
        /// </summary>	
        public virtual int TaskType { get; set; }
        /// <summary>
        /// 来源ID
        /// </summary>	
        public virtual int SourceId { get; set; }
        /// <summary>
        /// 调用方式
        /// </summary>	
        public virtual int InvokeType { get; set; }
        /// <summary>
        /// 是否生成周期主题
        /// </summary>	
        public virtual int Recycle { get; set; }
        /// <summary>
        /// 状态
        /// </summary>	
        public virtual int RunStatus { get; set; }
        /// <summary>
        /// 预算结果
        /// </summary>	
        public virtual int RunResult { get; set; }
        /// <summary>
        /// 预算备注
        /// </summary>	
        public virtual string RunErrorRemark { get; set; }
        /// <summary>
        /// 显示顺序
        /// </summary>	
        public virtual int DisplayOrder { get; set; }
        /// <summary>
        /// 启用状态
        /// </summary>	
        public virtual int ActiveStatus { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>	
        public virtual int CreateBy { get; set; }
        /// <summary>
        /// 创建人业务角色
        /// </summary>	
        public virtual int CreateBusinessRole { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>	
        public virtual System.DateTime CreateDate { get; set; }
        /// <summary>
        /// 更新人
        /// </summary>	
        public virtual int UpdateBy { get; set; }
        /// <summary>
        /// 更新人业务角色
        /// </summary>	
        public virtual int UpdateBusinessRole { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>	
        public virtual System.DateTime UpdateDate { get; set; }
        #endregion

        #region 枚举

        /// <summary>
        /// 枚举预算状态(0草稿,1执行次,2等待下次)
        /// </summary>
        public enum EnumRunStatus
        {
            /// <summary>
            /// Implicitly 0, the default of a new instance's RunStatus.
            /// </summary>
            Draft,
            /// <summary>
            /// Implicitly 1.
            /// </summary>
            Running,
            /// <summary>
            /// Implicitly 2. These numbers come from declaration order, so inserting or reordering
            /// members changes what a stored RunStatus means.
            /// </summary>
            WaitForNext
        }

        /// <summary>
        /// 调用方式
        /// </summary>
        public enum InvokeTypeEnum
        {
            /// <summary>
            /// Implicitly 0, the default of InvokeType.
            /// </summary>
            Spring,
            /// <summary>
            /// Implicitly 1. InvokeType stores this number, not the member name.
            /// </summary>
            WebSerivce
        }
        #endregion
    }
}
