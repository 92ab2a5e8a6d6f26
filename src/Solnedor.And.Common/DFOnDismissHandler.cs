using Android.App;
using Android.OS;
using Android.Views;

namespace Solnedor.And.Common
{
    /// <summary>
    /// This event will be triggered when the dialog is dismiss
    /// </summary>
    public delegate void DFOnDismissHandler();
}
