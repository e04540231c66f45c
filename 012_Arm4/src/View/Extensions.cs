using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Cfg.Properties;

namespace Arm4.View
{
    //Extentions Methods Class
    public static class Extensions
    {
        /// <summary>
        /// Search all children of a given element identified by type and condition specified by parameters.
        /// </summary>
        /// <param name="element">Element on which start the search.</param>
        /// <returns>Resulting list of searched chilren.</returns>
        public static List<T> GetChildrenByType<T>(this UIElement element) where T : UIElement
        {
            return GetChildrenByType<T>(element,null);
        }

        /// <summary>
        /// Search all children of a given element identified by type and condition specified by parameters.
        /// </summary>
        /// <param name="element">Element on which start the search.</param>
        /// <param name="condition">Delegate containing a function that must return true if actual element is a desired one else otherwise.</param>
        /// <returns>Resulting list of searched chilren.</returns>
        public static List<T> GetChildrenByType<T>(this UIElement element,Func<T,bool> condition) where T : UIElement
        {
            List<T> results=new List<T>();
            GetChildrenByType(element,condition,results);
            return results;
        }

        /// <summary>
        /// Depth-first pre-order: a match is added before its own descendants are searched, and a
        /// match does not stop the descent. A child that is not a UIElement is skipped together
        /// with its whole subtree.
        /// </summary>
        private static void GetChildrenByType<T>(UIElement element,Func<T, bool> condition, List<T> results) where T : UIElement
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i) as UIElement;
                if (child != null)
                {
                    if (child is T)
                    {
                        if(condition==null)
                        {
                            results.Add(child as T);
                        }
                        else
                        {
                            if(condition(child as T))
                            {
                                results.Add(child as T);
                            }
                        }
                    }
                    GetChildrenByType(child,condition,results);
                }
            }
        }

        /// <summary>
        /// True when at least one descendant matches; the start element itself is never tested.
        /// </summary>
        public static bool HasChildrenByType<T>(this UIElement element, Func<T, bool> condition) where T : UIElement
        {
            var children = element.GetChildrenByType<T>(condition);
            if (children.Count == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Returns the first match in depth-first order, checking each child before its
        /// descendants. The start object itself is never tested.
        /// </summary>
        public static T FindVisualChild<T>(this DependencyObject depObj)
            where T : DependencyObject
        {
            if (depObj == null) return null;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var child = VisualTreeHelper.GetChild(depObj, i);
                if (child is T)
                {
                    return (T)child;
                }

                var childItem = FindVisualChild<T>(child);
                if (childItem != null) return childItem;
            }

            return null;
        }

        /// <summary>
        /// Starts at the parent, so depObj itself is never returned. Gives null once the root is
        /// passed.
        /// </summary>
        public static T FindVisualParent<T>(this DependencyObject depObj)
            where T : DependencyObject
        {
            if (depObj == null) return null;
            
            var parent = VisualTreeHelper.GetParent(depObj);
            if (parent is T) return (T)parent;
            return FindVisualParent<T>(parent);

        }


        /// <summary>
        /// Удаление из ObservableCollection по условию
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="coll"></param>
        /// <param name="condition"></param>
        /// <returns>Число удаленных элементов</returns>
        public static int Remove<T>(this ObservableCollection<T> coll, Func<T, bool> condition)
        {
            // Matches are copied to a list first, because removing while enumerating the
            // collection would throw. Each removal raises its own change notification.
            var toRemoveList = coll.Where(condition).ToList();
            foreach (var item in toRemoveList)
            {
                coll.Remove(item);
            }
            return toRemoveList.Count;
        }
        /// <summary>
        /// Копирует часть массива в новый массив
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <param name="index"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static T[] SubArray<T>(this T[] data, int index, int length)
        {
            T[] result = new T[length];
            // Throws if index plus length runs past the source. For example, data of 10 items with
            // index 8 and length 4 fails.
            Array.Copy(data, index, result, 0, length);
            return result;
        }

        /// <summary>
        /// Переключает на следующее значение перечисления (после последнего - на первое)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="src"></param>
        /// <returns></returns>
        public static T Next<T>(this T src) where T : struct
        {
            // The struct constraint cannot require an enum, so the check is made at run time.
            if (!typeof(T).IsEnum) throw new ArgumentException(String.Format(
               Resources.Argument0IsNotAnEnum, typeof(T).FullName));

            T[] array = (T[])System.Enum.GetValues(src.GetType());
            // Wraps around: for values A, B, C, Next of C is A. A value that is not defined gets
            // index -1 here, so the first value is returned.
            int index = Array.IndexOf(array, src) + 1;
            return (array.Length == index) ? array[0] : array[index];
        }
    }

}
