/*
 * Extension methods that walk the WPF visual tree through VisualTreeHelper. Both public
 * GetChildrenByType overloads collect every descendant of the requested type, with an optional
 * filter, by filling one list through the private recursive helper. HasChildrenByType builds that
 * same list and checks whether it is non-empty. FindVisualChild returns only the first match in
 * depth-first order, while FindVisualParent climbs through ancestors until one has the requested
 * type.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Syrotec.WpfLibrary.Helpers
{
  
    public static class Extensions
    {
        public static List<T> GetChildrenByType<T>(this UIElement element) where T : UIElement
        {
            return GetChildrenByType<T>(element, null);
        }

        public static List<T> GetChildrenByType<T>(this UIElement element, System.Func<T, bool> condition)
            where T : UIElement
        {
            var results = new List<T>();
            GetChildrenByType<T>(element, condition, results);
            return results;
        }
  
        private static void GetChildrenByType<T>(UIElement element, System.Func<T, bool> condition, List<T> results)
            where T : UIElement
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                // A child that is not a UIElement is skipped together with its whole subtree,
                // since the recursion below is never reached for it.
                var child = VisualTreeHelper.GetChild(element, i) as UIElement;
                if (child == null) continue;
                var desired = child as T;
                if (desired != null)
                {
                    if (condition == null)
                    {
                        results.Add(desired);
                    }
                    else
                    {
                        if (condition(desired)) results.Add(desired);
                    }
                }
                // Recursion runs whether or not the child matched, so matches nested inside other
                // matches are collected too, each parent before its descendants.
                GetChildrenByType(child, condition, results);
            }
        }

        public static bool HasChildrenByType<T>(this UIElement element, System.Func<T, bool> condition)
            where T : UIElement
        {
            // Reuses the collecting method, so the entire tree is walked even after the first
            // match is found.
            return GetChildrenByType<T>(element, condition).Count > 0;
        }

        public static T FindVisualChild<T>(this DependencyObject depObj) where T : DependencyObject
        {
            if (depObj == null) return null;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                if (child is T)
                {
                    // Stops at the first matching child, so a match's own descendants are not
                    // searched, and an earlier sibling's subtree is fully searched before a later
                    // sibling.
                    return (T)(object)child;
                }
                else
                {
                    T childItem = FindVisualChild<T>(child);
                    if (childItem != null) return childItem;
                }
            }
            return null;
        }

        public static T FindVisualParent<T>(this DependencyObject depObj) where T : DependencyObject
        {
            if (depObj == null) return null;

            // The starting element itself is never tested, only its ancestors; at the root,
            // GetParent yields null and the null check ends the recursion with null.
            DependencyObject parent = VisualTreeHelper.GetParent(depObj);
            if (parent is T)
                return (T)(object)parent;
            else
                return FindVisualParent<T>(parent);
        }
    }
}
