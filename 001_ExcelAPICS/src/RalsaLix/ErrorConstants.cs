using System;

namespace RalsaLix
{
    /// <summary>
    /// HRESULT-style codes: zero or positive is success, S_FALSE meaning nothing found.
    /// </summary>
    static class ErrorConstants
    {
        public const Int32 S_OK = 0;
        public const Int32 S_FALSE = 1;
        public const Int32 E_FAIL = -2147467259; //80004005  Unspecified error
        public const Int32 E_INVALIDARG = -2147024809; //80070057  Invalid argument value.
        public const Int32 E_ACCESSDENIED = -2147024891; //80070005 Access denied.

        /// <summary>
        /// Numbered invalid-argument codes point to the argument that was rejected.
        /// </summary>
        public const Int32 ERR_INVALIDARG_2 = -2147090424; //80040008  Invalid   argument 2
        public const Int32 ERR_INVALIDARG_3 = -2147090423; //80040009  Invalid   argument 3
        public const Int32 ERR_INVALIDARG_4 = -2147090422; //8004000A  Invalid   argument 4
        public const Int32 ERR_INVALIDARG_5 = -2147090421; //8004000B  Invalid   argument 5
    }
}
