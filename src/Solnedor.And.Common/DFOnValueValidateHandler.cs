using Android.App;
using Android.OS;
using Android.Views;

namespace Solnedor.And.Common
{
    /// <summary>
    /// This event is triggered by any value change by the user
    /// </summary>
    /// <param name="Value">Value typed by the user in the control</param>
    public delegate string DFOnValueValidateHandler(string Value);
}
