/*
 * Base for a scenario precondition: World builds it, calls Setup once, keeps it, and disposes it
 * when the World is disposed.
 */
using System;

namespace Melmedex.Addins.Infrastructure.UnitTestUtilities.BehaviorDrivenDesign
{
    public abstract class Given : IDisposable
    {
        public abstract void Setup(World world);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
