/*
 * Adds DeepFind to Transform: a depth-first search of all descendants by exact name.
 */
using UnityEngine;

public static class TransfromHelpers
{
    public static Transform DeepFind(this Transform parent, string targetName)
    {
        // Each child is tested before its own children, and a child's whole subtree is searched
        // before the next sibling. The parent itself is never compared.
        foreach (Transform tempTrans in parent)
        {
            if (tempTrans.name == targetName)
                return tempTrans;
            else
            {
                Transform targetTrans = tempTrans.DeepFind(targetName);
                if (targetTrans != null)
                    return targetTrans;
            }
        }
        return null;
    }
}
