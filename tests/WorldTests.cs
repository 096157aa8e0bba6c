/*
 * Checks World's lifecycle with recording test types. Each Setup, Occurs or VerifyThat adds its
 * instance to Started, and each Dispose adds it to Disposed. The tests then compare those lists
 * with what World returns, keeps or disposes. SecondGiven and SecondWhen derive from FirstGiven
 * and FirstWhen, which lets the tests probe how World treats related types.
 */
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.UnitTestUtilities.BehaviorDrivenDesign;
using Xunit;

namespace Melmedex.Addins.Infrastructure.UnitTestUtilities.Tests
{
    /// <summary>
    /// Runs givens, whens and thens through World; the test types record which instances started and were disposed.
    /// </summary>
    public class WorldTests
    {
        /// <summary>
        /// Static because the nested test types have no reference to the test class instance.
        /// </summary>
        private static readonly List<object> Started = new List<object>();
        private static readonly List<object> Disposed = new List<object>();
        private readonly World world = new World();

        public WorldTests()
        {
            // xUnit constructs the class anew for each test, so clearing here keeps one test's
            // records out of the next.
            Started.Clear();
            Disposed.Clear();
        }

        [Fact]
        public void GivenRunsSetupAndKeepsIt()
        {
            world.Given<FirstGiven>();

            // Assert.Single also proves Setup ran exactly once.
            Assert.Same(Assert.Single(Started), world.GetGiven<FirstGiven>());
        }

        [Fact]
        public void WhenRunsOccursWithTheGivensAndKeepsIt()
        {
            world.Given<FirstGiven>();
            world.When<FirstWhen>();

            // Occurs records after the given, so index 0 is the given and index 1 the when.
            Assert.Same(Started[1], world.GetWhen<FirstWhen>());
            Assert.Same(Started[0], world.GetWhen<FirstWhen>().Given);
        }

        [Fact]
        public void ThenRunsVerifyThatThenDisposesItEachTime()
        {
            // Thens are not kept: each call is expected to create, verify and dispose its own
            // instance, giving two distinct entries in the same order in both lists.
            world.Then<CheckingThen>();
            world.Then<CheckingThen>();

            Assert.Equal(2, Started.Count);
            Assert.Equal(Started, Disposed);
        }

        [Fact]
        public void DisposeUndoesWhensThenGivensLastFirstOnce()
        {
            world.Given<FirstGiven>();
            world.Given<SecondGiven>();
            world.When<FirstWhen>();
            world.When<SecondWhen>();

            world.Dispose();
            // The second call must add nothing, so Disposed holds exactly four entries: the whens
            // last first, then the givens last first.
            world.Dispose();

            Assert.Equal(new[] { Started[3], Started[2], Started[1], Started[0] }, Disposed);
        }

        [Fact]
        public void SecondOfATypeAlreadyHeldThrows()
        {
            world.Given<SecondGiven>();
            world.When<SecondWhen>();

            Assert.Throws<InvalidOperationException>(() => world.Given<SecondGiven>());
            // SecondGiven is a FirstGiven, so asking for FirstGiven while SecondGiven is held also
            // counts as a duplicate.
            Assert.Throws<InvalidOperationException>(() => world.Given<FirstGiven>());
            Assert.Throws<InvalidOperationException>(() => world.When<SecondWhen>());
            Assert.Throws<InvalidOperationException>(() => world.When<FirstWhen>());
        }

        [Fact]
        public void GetOfATypeNeverAddedThrows()
        {
            Assert.Throws<InvalidOperationException>(() => world.GetGiven<FirstGiven>());
            Assert.Throws<InvalidOperationException>(() => world.GetWhen<FirstWhen>());
        }

        [Fact]
        public void GivenWhoseSetupThrowsIsNotKept()
        {
            // The exception from Setup is expected to propagate, and the failed given must be
            // neither retrievable nor disposed afterwards.
            Assert.Throws<NotSupportedException>(() => world.Given<FailingGiven>());

            Assert.Throws<InvalidOperationException>(() => world.GetGiven<FailingGiven>());
            world.Dispose();
            Assert.Empty(Disposed);
        }

        public class FirstGiven : Given
        {
            public override void Setup(World world)
            {
                Started.Add(this);
            }

            protected override void Dispose(bool disposing)
            {
                Disposed.Add(this);
            }
        }

        public class SecondGiven : FirstGiven
        {
        }

        public class FailingGiven : Given
        {
            public override void Setup(World world)
            {
                throw new NotSupportedException();
            }
        }

        public class FirstWhen : When
        {
            public FirstGiven Given { get; private set; }

            public override void Occurs(World world)
            {
                // Kept so the test can check that Occurs saw the same given World stored.
                Given = world.GetGiven<FirstGiven>();
                Started.Add(this);
            }

            protected override void Dispose(bool disposing)
            {
                Disposed.Add(this);
            }
        }

        public class SecondWhen : FirstWhen
        {
        }

        public class CheckingThen : Then
        {
            public override void VerifyThat(World world)
            {
                // Shows VerifyThat runs before this instance is disposed.
                Assert.DoesNotContain(this, Disposed);
                Started.Add(this);
            }

            protected override void Dispose(bool disposing)
            {
                Disposed.Add(this);
            }
        }
    }
}
