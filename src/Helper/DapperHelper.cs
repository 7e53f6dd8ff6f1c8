namespace Eps.WebService.Helper
{
    /// <summary>
    /// Dapper帮助类（调用方只以using static引入，未使用成员）
    /// </summary>
    public static class DapperHelper
    {
    }
}
