using System.Collections;
using Galvalin.Windows.Controls.Extend;
using Xunit;

namespace Galvalin.Windows.Controls.Tests
{
    public class CollectionExtendTests
    {
        [Fact]
        public void CountsTheItemsOfANonGenericSequenceAndNullAsZero()
        {
            Assert.Equal(3, new ArrayList { "a", 1, null }.Count());
            Assert.Equal(0, CollectionExtend.Count(null));
        }
    }
}
