using System;

namespace Melmedex.Addins.Infrastructure.UnitTestUtilities.BehaviorDrivenDesign
{
    /// <summary>
    /// Describes an action to be taken in Behavior Driven Design scenario
    /// </summary>
    public abstract class When : IDisposable
    {
        /// <summary>
        /// Called once by World when this action is added, before it is stored.
        /// </summary>
        public abstract void Occurs(World world);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Override to undo the action; World disposes whens in reverse order, before any given.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
