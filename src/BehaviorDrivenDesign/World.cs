/*
 * Holds one scenario's state: each Given or When type is built, run against this World and stored,
 * so later steps can fetch it by type. Thens are built, run and disposed without being stored.
 * Disposing the World disposes the stored whens first, then the givens.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Melmedex.Addins.Infrastructure.UnitTestUtilities.BehaviorDrivenDesign
{
    public sealed class World : IDisposable
    {
        /// <summary>
        /// Kept in the order added, which Dispose reverses in place before disposing.
        /// </summary>
        private List<Given> givens = new List<Given>();
        private List<When> whens = new List<When>();

        /// <summary>
        /// Set on the first Dispose so a later call does not dispose the steps again.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Retrieves the given of the specified type, if it exists.  Otherwise, an exception is thrown
        /// </summary>
        public TGiven GetGiven<TGiven>() where TGiven : Given
        {
            TGiven given = FindGiven<TGiven>();
            if (given != null)
            {
                return given;
            }
            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "No given of type {0} has been added", typeof(TGiven)));
        }

        /// <summary>
        /// Retrieves the when of the specified type, if it exists.  Otherwise, an exception is thrown
        /// </summary>
        public TWhen GetWhen<TWhen>() where TWhen : When
        {
            TWhen when = FindWhen<TWhen>();
            if (when != null)
            {
                return when;
            }
            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "No when of type {0} has been added", typeof(TWhen)));
        }

        public void Given<TGiven>() where TGiven : Given
        {
            // The type check also matches subclasses, so if a subclass of TGiven was added, adding
            // TGiven itself throws.
            if (FindGiven<TGiven>() != null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "A given of type {0} has already been added.  Only one given of each type is allowed", typeof(TGiven)));
            }

            // Needs a public parameterless constructor; without one GetConstructor returns null
            // and the Invoke call throws NullReferenceException.
            TGiven given = (TGiven) typeof(TGiven).GetConstructor(Type.GetTypeArray(new object[0])).Invoke(new object[0]);
            // Setup runs before the add, so if it throws the instance is never stored and the
            // World will not dispose it.
            given.Setup(this);
            givens.Add(given);
        }

        public void When<TWhen>() where TWhen : When
        {
            if (FindWhen<TWhen>() != null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "A when of type {0} has already been added.  Only one when of each type is allowed", typeof(TWhen)));
            }

            TWhen when = (TWhen) typeof(TWhen).GetConstructor(Type.GetTypeArray(new object[0])).Invoke(new object[0]);
            when.Occurs(this);
            whens.Add(when);
        }

        public void Then<TThen>() where TThen : Then
        {
            // Thens are not stored, so the same Then type can be run any number of times.
            TThen then = (TThen) typeof(TThen).GetConstructor(Type.GetTypeArray(new object[0])).Invoke(new object[0]);
            then.VerifyThat(this);
            then.Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing && !disposed)
            {
                // Whens go before givens, each newest first: givens A, B and when C are disposed
                // as C, B, A.
                whens.Reverse();
                foreach (When when in whens)
                {
                    when.Dispose();
                }

                givens.Reverse();
                foreach (Given given in givens)
                {
                    given.Dispose();
                }
            }
            disposed = true;
        }

        private TGiven FindGiven<TGiven>() where TGiven : Given
        {
            foreach (Given given in givens)
            {
                // Matches subclasses too, so the first added given assignable to TGiven is
                // returned.
                if (given is TGiven)
                {
                    return (TGiven)given;
                }
            }
            return null;
        }

        private TWhen FindWhen<TWhen>() where TWhen : When
        {
            foreach (When when in whens)
            {
                if (when is TWhen)
                {
                    return (TWhen) when;
                }
            }
            return null;
        }
    }
}
