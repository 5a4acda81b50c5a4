/*
 * Empty static class with no members; it holds no state and runs nothing.
 */
using UnityEngine;
using UnityEngine.Store;
using UnityEngine.Purchasing;

public static class ShopProducts 
{
}
