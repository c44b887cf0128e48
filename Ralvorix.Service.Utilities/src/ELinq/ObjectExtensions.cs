using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Utilities.ELinq;

/// <summary>
/// Extension methods between any object.
/// </summary>
public static class ObjectExtensions
{
    /// <summary>
    /// Check if element is in list
    /// </summary>
    /// <typeparam name="TElement" >Type ot the searched element</typeparam>
    /// <typeparam name="TListItem" > Type of the element in the list</typeparam>
    /// <param name="element" >an valut that implements the equals operator</param>
    /// <param name="list" >List if values that implement the equals operator</param>
    /// <returns>true if the element is part of the list</returns>
    public static bool In <TElement, TListItem>( this TElement element, params TListItem[] list ) where TElement : TListItem
    {
        return list.Contains(element);
    }

    /// <summary>
    /// Check if element is not in the list 
    /// </summary>
    /// <typeparam name="TElement" >Type ot the searched element</typeparam>
    /// <typeparam name="TListItem" > Type of the element in the list</typeparam>
    /// <param name="element" >an valut that implements the equals operator</param>
    /// <param name="list" >List if values that implement the equals operator</param>
    /// <returns>true if the element is not part of the list</returns>
    public static bool NotIn <TElement, TListItem>( this TElement element, params TListItem[] list ) where TElement : TListItem
    {
        return !In( element, list );
    }
    /// <summary>
    /// Clone any object
    /// </summary>
    public static T DeepClone<T>(this T obj) where T : class
    {
        return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(obj));
    }
}
