/*
 * Carries one tax rate as an integer identifier and an integer value for data-contract
 * serialization.
 */
using System.Runtime.Serialization;

namespace Eps.WebService.Entity
{
    /// <summary>
    /// 税率表WebService领域实体类
    /// </summary>
    [DataContract(IsReference = true)]
    public partial class TaxRate
    {
        [DataMember]
        public int TaxId { get; set; }
        [DataMember]
        public int TaxValue { get; set; }
    }
}
