/*
 * Base for a scenario check: World builds one for each Then call, runs VerifyThat against the
 * World, then disposes it at once.
 */
using System;

namespace Melmedex.Addins.Infrastructure.UnitTestUtilities.BehaviorDrivenDesign
{
    public abstract class Then : IDisposable
    {
        public abstract void VerifyThat(World world);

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
