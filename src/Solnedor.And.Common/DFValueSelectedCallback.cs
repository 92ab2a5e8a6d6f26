using Android.App;
using Android.OS;
using Android.Views;

namespace Solnedor.And.Common
{
    /// <summary>
    /// This event is triggered when the user click in accept button
    /// </summary>
    /// <param name="Value">Value typed by the user in the control</param>
    public delegate void DFValueSelectedCallback(string Value);
}
