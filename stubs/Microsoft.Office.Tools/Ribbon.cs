// Stand-in for Visual Studio Tools for Office (Microsoft.Office.Tools.Ribbon): the ribbon collection base
// class, which finds a ribbon by its type among those added to it, and the click event arguments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Tools.Ribbon
{
    public abstract class RibbonCollectionBase : IEnumerable<object>
    {
        private readonly List<object> ribbons = new List<object>();

        public void Add(object ribbon) => ribbons.Add(ribbon);

        protected T GetRibbon<T>() => ribbons.OfType<T>().FirstOrDefault();

        public IEnumerator<object> GetEnumerator() => ribbons.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class RibbonControlEventArgs : EventArgs
    {
        public object Control { get; set; }
    }
}
