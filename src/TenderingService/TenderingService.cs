/*
 * Declares an empty TenderingService class with no members.
 */
namespace Eps.WebService.TenderingService
{
    using Eps.Interface.Domain.TenderingDTO;
    using Helper;

    public class TenderingService
    {

  

    }
}
