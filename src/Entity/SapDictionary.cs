/*
 * Holds one dictionary entry as five text fields (type, code, name, value and description) on top
 * of BaseEntity, each exposed as a data member for data-contract serialization.
 */
using System;
using System.Web;
using System.Runtime.Serialization;
using WonderFramework.Common;
using WonderFramework.BaseSchema;

namespace Eps.WebService.Entity
{
    #region SapDictionary领域实体类

    /// <summary>
    /// SapDictionary
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable]
    public partial class SapDictionary : BaseEntity
    {
        public SapDictionary()
        {    
        }

        /// <summary>
        /// Virtual, like every property here, so a subclass can override it.
        /// </summary>
        [DataMember]
        public virtual string  DictType { get; set; }
        [DataMember]
        public virtual string  DictCode { get; set; }
        [DataMember]
        public virtual string  DictName { get; set; }
        [DataMember]
        public virtual string  DictValue { get; set; }
        [DataMember]
        public virtual string  DictDesc { get; set; }
    }
    #endregion
}
