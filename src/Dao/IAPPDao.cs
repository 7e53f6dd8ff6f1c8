/*
 * Declares data access for app users, workflow items and supplier tips. The two GetUser overloads
 * look a user up either by name and password or by id. The workflow members return a DataTable or
 * counts filtered by type and title.
 */
using Eps.WebService.Entity;
using System.Data;

namespace Eps.WebService.Dao
{
    public interface IAPPDao
    {
        APPUser GetUser(string userName, string password);

        APPUser GetUser(int userId);

        DataTable GetWorkFlow(int emplid, string protime, int rows, string loadtype, string protype, string title);
        int GetWorkFlowCount4UserName(string userName, string protype, string title);

        int GetWorkFlowCount(int emplid, string protype, string title);
        int GetSupplierBJTip(int supplierId);
    }
}
