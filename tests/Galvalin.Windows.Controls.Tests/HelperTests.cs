/*
 * Checks that DelayNotificationHelper folds rapid values into one notification carrying the last
 * value, that a changed DelayMilliseconds sets the wait that follows, and that Count counts a
 * non-generic sequence and treats null as zero.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Galvalin.Windows.Controls.Extend;
using Galvalin.Windows.Controls.Helper;
using Xunit;

namespace Galvalin.Windows.Controls.Tests
{
    public class DelayNotificationHelperTests
    {
        [Fact]
        public void QuickValuesGiveOneNotificationWithTheLastValue()
        {
            var helper = new DelayNotificationHelper<string>(1000);
            var notified = new List<string>();
            // The handler may run on a timer thread, so the list is locked both here and when
            // read.
            helper.OnNotifyValue += value => { lock (notified) { notified.Add(value); } };

            helper.Value = "a";
            helper.Value = "ab";
            helper.Value = "abc";
            Thread.Sleep(3000);

            lock (notified)
            {
                Assert.Equal(new[] { "abc" }, notified);
            }
        }

        [Fact]
        public void ChangedDelayIsTheWaitThatFollows()
        {
            var helper = new DelayNotificationHelper<string>(50);
            using var notified = new ManualResetEventSlim();
            helper.OnNotifyValue += value => notified.Set();

            // It is set before Value, so the wait that Value starts is 2000 ms, not 50.
            helper.DelayMilliseconds = 2000;
            helper.Value = "a";

            Assert.False(notified.Wait(500));
            Assert.True(notified.Wait(5000));
        }
    }

    public class CollectionExtendTests
    {
        [Fact]
        public void CountsTheItemsOfANonGenericSequenceAndNullAsZero()
        {
            // The null item still counts, giving 3.
            Assert.Equal(3, new ArrayList { "a", 1, null }.Count());
            Assert.Equal(0, CollectionExtend.Count(null));
        }
    }
}
