using Melmedex.ParameterManager;
using Melmedex.ProjectSchematic;
using Xunit;

namespace Melmedex.Addins.Infrastructure.UnitTestUtilities.Tests
{
    /// <summary>
    /// Derives from the addin test base, as an addin's test class does.
    /// </summary>
    public class CoreAddinUnitTestInitializerTests : CoreAddinUnitTestInitializer
    {
        [Fact]
        public void StartsWithTheProjectResetHoldingBothAddins()
        {
            Assert.Collection(CurrentContext.ProjectAddins,
                addin => Assert.IsType<ProjectSchematicAddin>(addin),
                addin => Assert.IsType<ParameterManagerAddin>(addin));
        }
    }
}
