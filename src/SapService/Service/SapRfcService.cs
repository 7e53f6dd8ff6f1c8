/*
 * Hands out one shared SapRfcService instance, created lazily by GetInstance using double-checked
 * locking on a private lock object; the private constructor leaves GetInstance as the only way to
 * obtain it.
 */
using Eps.Interface.Domain;
using Eps.WebService.Entity;
using Eps.WebService.Helper;
using Eps.Interface.Domain.SapDTO;
using WonderFramework.Domain.DTO;

namespace Eps.WebService.SapService.Service
{
    public partial class SapRfcService
    {
        private SapRfcService()
        {

        }

        private static SapRfcService mySingleton;

        private static readonly object locker = new object();

        public static SapRfcService GetInstance()
        {
            if (mySingleton == null)
            {
                lock (locker)
                {
                    if (mySingleton == null)
                    {
                        mySingleton = new SapRfcService();
                    }
                }
            }

            return mySingleton;
        }
    }
}
