using System;
using System.Runtime.Serialization;

namespace Eps.WebService.Entity
{
    /// <summary>
    /// 领域实体基类
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable]
    public abstract class BaseEntity
    {
    }
}
