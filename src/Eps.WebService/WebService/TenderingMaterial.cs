namespace Eps.WebService.TenderingService
{

    public class TenderingService
    {

  

    }
}
