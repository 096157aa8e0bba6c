// Stand-in for the Melmedex host program (its test base, addin manager, project context and reset
// command) and for its project schematic and parameter manager addins, which are not in this repo.
// It holds only what src/ calls.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>
    /// Keeps the addins loaded into the host, in load order.
    /// </summary>
    public class AddinManager
    {
        public List<object> LoadedAddins { get; } = new List<object>();

        public void LoadAddinObject(object addin)
        {
            LoadedAddins.Add(addin);
        }
    }

    /// <summary>
    /// The context of the current project; its project holds the addins that were loaded when it was last reset.
    /// </summary>
    public class ProjectContext
    {
        public ProjectContext(AddinManager addinManager)
        {
            AddinManager = addinManager;
        }

        public AddinManager AddinManager { get; }

        public List<object> ProjectAddins { get; set; }

        public ProjectContext AsCommandContext
        {
            get { return this; }
        }
    }
}

namespace Melmedex.Core.Commands
{
    public static class ResetCommand
    {
        /// <summary>
        /// Gives the current project a fresh start that holds the addins loaded at this moment.
        /// </summary>
        public static void InvokeAndWait(ProjectContext context)
        {
            context.ProjectAddins = new List<object>(context.AddinManager.LoadedAddins);
        }
    }
}

namespace Melmedex.Core.TestUtils
{
    /// <summary>
    /// Test base: every instance starts with its own addin manager and current context.
    /// </summary>
    public class ProjectUnitTestInitializer
    {
        public ProjectUnitTestInitializer()
        {
            AddinManager = new AddinManager();
            CurrentContext = new ProjectContext(AddinManager);
        }

        public AddinManager AddinManager { get; }

        public ProjectContext CurrentContext { get; }
    }
}

namespace Melmedex.ProjectSchematic
{
    public class ProjectSchematicAddin
    {
    }
}

namespace Melmedex.ParameterManager
{
    public class ParameterManagerAddin
    {
    }
}
