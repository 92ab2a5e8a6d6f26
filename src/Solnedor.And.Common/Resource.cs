namespace Solnedor.And.Common
{
    // The popovers' R class: the values of the app's designer (Solnedor.And.DF719.Resource).
    public partial class Resource
    {
        public class Layout
        {
            public const int DFPopoverAskString_Layout = 2131034159;
            public const int DFPopoverMenu_Layout = 2131034160;
        }

        public class Id
        {
            public const int txtHeader = 2131558561;
            public const int txtText = 2131558639;
            public const int txtValue = 2131558640;
            public const int txtError = 2131558641;
            public const int txtCancel = 2131558642;
            public const int txtOK = 2131558643;
            public const int listView1 = 2131558567;
        }
    }
}
