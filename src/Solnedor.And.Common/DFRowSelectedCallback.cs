using Android.App;
using Android.OS;
using Android.Views;

namespace Solnedor.And.Common
{
    /// <summary>
    /// This event is triggered when the user click in any dialog option
    /// </summary>
    /// <param name="RowValue">Option selected by the user</param>
    public delegate void DFRowSelectedCallback(string RowValue);
}
