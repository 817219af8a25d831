using System.Collections;

namespace Galvalin.Windows.Controls.Extend
{
    public static class CollectionExtend
    {
        /// <summary>
        /// The number of items of a non-generic sequence; null counts 0.
        /// </summary>
        public static int Count(this IEnumerable? source)
        {
            int count = 0;
            if (source != null)
            {
                foreach (object item in source)
                {
                    count++;
                }
            }
            return count;
        }
    }
}
