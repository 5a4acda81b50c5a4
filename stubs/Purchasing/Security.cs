// Stand-in for Unity IAP receipt validation (outside library): the UnityEngine.Purchasing.Security
// namespace, which src/Shop.cs names in a using directive. No member is called.
using System;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
    }
}
