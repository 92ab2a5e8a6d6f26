using System;
using System.Collections.Generic;
using Android.App;
using Android.Runtime;

namespace Solnedor.And.Common
{
    //
    // Приложение: хранит стек экранов для кнопки "назад"
    //
    public class DFApplication : Application
    {
        /// <summary>
        /// The screens in the order the user opened them; each DFAppCompatActivity adds its type
        /// when it is created, and DoBackClick removes it again.
        /// </summary>
        public List<Type> BackIntentTypes = new List<Type>();

        public DFApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
