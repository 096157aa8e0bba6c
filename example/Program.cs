/*
 * Runs a small account scenario through World and then lists a test base's project addins. Two
 * givens set an account to 100 and a deposit to 50. The when adds the deposit to the balance
 * through GetGiven, and the then prints the result, 150. Ending the using block disposes the
 * world. After that, a new AddinTest is built, and each object in its current context's project
 * addins is printed by type name.
 */
using System;
using System.Globalization;
using Melmedex.Addins.Infrastructure.UnitTestUtilities.BehaviorDrivenDesign;

namespace Melmedex.Addins.Infrastructure.UnitTestUtilities.Example
{
    /// <summary>
    /// Runs one scenario through World, then starts a test class built on the addin test base.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            using (World world = new World())
            {
                world.Given<AnAccount>();
                world.Given<ADeposit>();
                // The givens must come first, because TheDepositIsMade reads both of them and
                // WorldTests expects GetGiven to throw for a type never added.
                world.When<TheDepositIsMade>();
                world.Then<TheBalanceIsShown>();
            }

            foreach (object addin in new AddinTest().CurrentContext.ProjectAddins)
            {
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "The reset project holds {0}", addin.GetType().Name));
            }
        }
    }

    public class AddinTest : CoreAddinUnitTestInitializer
    {
    }

    public class AnAccount : Given
    {
        public int Balance { get; set; }

        public override void Setup(World world)
        {
            Balance = 100;
            Console.WriteLine("Given an account holding 100");
        }

        /// <summary>
        /// Only writes a line and ignores the disposing flag; WorldTests expects World's Dispose to
        /// reach held givens, so this prints when the using block ends.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Console.WriteLine("The account is closed");
        }
    }

    public class ADeposit : Given
    {
        public int Amount { get; set; }

        public override void Setup(World world)
        {
            Amount = 50;
            Console.WriteLine("Given a deposit of 50");
        }
    }

    public class TheDepositIsMade : When
    {
        public override void Occurs(World world)
        {
            // GetGiven hands back the kept instance, so this change to Balance is what
            // TheBalanceIsShown reads later.
            world.GetGiven<AnAccount>().Balance += world.GetGiven<ADeposit>().Amount;
            Console.WriteLine("When the deposit is made");
        }
    }

    public class TheBalanceIsShown : Then
    {
        public override void VerifyThat(World world)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Then the balance is {0}", world.GetGiven<AnAccount>().Balance));
        }
    }
}
