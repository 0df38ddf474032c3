/*
 * Adds GameObject extension methods that search child transforms by tag and return the first
 * match's component of type T, or null.
 */
using UnityEngine;

public static class Helper
{
    /// <summary>
    /// Checks direct children only, in order; a tagged child without a T component yields null
    /// instead of the search going on.
    /// </summary>
    public static T FindComponentInChildWithTag<T>(this GameObject parent, string tag) where T : Component
    {
        Transform t = parent.transform;
        foreach (Transform tr in t)
        {
            if (tr.tag == tag)
            {
                return tr.GetComponent<T>();
            }
        }
        return null;
    }

    /// <summary>
    /// Searches depth first, trying each child's descendants before the child itself. A tagged
    /// object counts only if its own activeSelf is true.
    /// </summary>
    public static T FindActiveComponentInChildAndHisChildrenWithTag<T>(this GameObject parent, string tag) where T : Component
    {
        Transform t = parent.transform;
        foreach (Transform tr in t)
        {
            if (tr.childCount > 0)
            {
                if (tr.gameObject.FindActiveComponentInChildAndHisChildrenWithTag<T>(tag) != null)
                {
                    return tr.gameObject.FindActiveComponentInChildAndHisChildrenWithTag<T>(tag);
                }
            }
            if (tr.tag == tag)
            {
                if (tr.gameObject.activeSelf)
                {
                    return tr.GetComponent<T>();
                }
            }
        }

        return null;
    }
    /// <summary>
    /// Looks two levels deep with substring tag matching, checking a child's own children before
    /// that child.
    /// </summary>
    public static T FindComponentInChildThatTagContains<T>(this GameObject parent, string tag) where T : Component
    {
        Transform t = parent.transform;
        foreach (Transform tr in t)
        {
            if (tr.childCount > 0)
            {
                foreach (Transform child in tr)
                {
                    if (child.tag.Contains(tag))
                    {
                        return child.GetComponent<T>();
                    }
                }
            }
            if (tr.tag.Contains(tag))
            {
                return tr.GetComponent<T>();
            }
        }
        return null;
    }
}
