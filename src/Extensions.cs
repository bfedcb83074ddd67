/*
 * Adds an extension that copies any sequence into a new ObservableCollection, keeping enumeration
 * order. The Extensions class has no members.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EditableGridSettings.Configurations
{
    public class Extensions
    {

    }

    public static class CollectionExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> coll)
        {
            var c = new ObservableCollection<T>();
            // The source is enumerated once, and a null source throws at the foreach.
            foreach (var e in coll)
                c.Add(e);
            return c;
        }
    }
}
