// Stand-in for Unity's channel store API (outside library): the UnityEngine.Store namespace, which
// src/ShopProducts.cs names in a using directive. No member is called.
namespace UnityEngine.Store
{
    public class UserInfo
    {
    }
}
