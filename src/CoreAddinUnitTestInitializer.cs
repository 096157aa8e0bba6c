/*
 * Extends the project test initializer by loading the project schematic and parameter manager
 * addins, then running ResetCommand on the current context and waiting for it.
 */
using Melmedex.ParameterManager;
using Melmedex.Core.TestUtils;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;

namespace Melmedex.Addins.Infrastructure.UnitTestUtilities
{
    public class CoreAddinUnitTestInitializer : ProjectUnitTestInitializer
    {
        public CoreAddinUnitTestInitializer()
        {
            LoadProjectSchematicAddin();
            LoadParameterManagerAddin();
            // Runs only after both addins have been loaded, so the reset covers a context where
            // both are present.
            ResetCommand.InvokeAndWait(CurrentContext.AsCommandContext);
        }

        /// <summary>
        /// Loads the project schematic addin.
        /// </summary>
        private void LoadProjectSchematicAddin()
        {
            AddinManager.LoadAddinObject(new ProjectSchematicAddin());
        }

        /// <summary>
        /// Loads the parameter manager addin.
        /// </summary>
        private void LoadParameterManagerAddin()
        {
            AddinManager.LoadAddinObject(new ParameterManagerAddin());
        }        
    }
}
