/*
 * Base page whose OnLoad calls UtilityHelper.CheckLogin before base.OnLoad, so derived pages' Load
 * handlers run only after that check.
 */
using System;
using System.Web.UI;
using Eps.WebService.Helper;

namespace System.Web.UI
{
    /// <summary>
    /// 公共Page类，具有权限控制
    /// </summary>
    public class WonderUIPage : Page
    {
        protected override void OnLoad(EventArgs e)
        {
            //登录验证
            UtilityHelper.CheckLogin();
            base.OnLoad(e);
        }
    }
}
