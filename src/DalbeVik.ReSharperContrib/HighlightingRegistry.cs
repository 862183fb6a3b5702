/*
 * Registers one configurable highlighting severity, for adding a static qualifier, with the
 * shell's settings manager when this shell component is initialized.
 */
using System;
using JetBrains.ReSharper.Daemon;
using JetBrains.Application;
using JetBrains.ComponentModel;

namespace DalbeVik.ReSharperContrib
{
    /// <summary>
    /// Applies in every program configuration, so the registration happens wherever the shell loads
    /// this component.
    /// </summary>
    [ShellComponentImplementation(ProgramConfigurations.ALL)]
    public sealed class HighlightingRegistry : IShellComponent, IDisposable
    {
        #region Constructor

        public HighlightingRegistry()
        {
        }
        
        public void Dispose()
        {
        }
        
        public void Init()
        {
            // Registers under the key MissingStaticQualifier in the shared settings manager, with
            // SUGGESTION as the default level that users can change.
            HighlightingSettingsManager.Instance.RegisterConfigurableSeverity(
                "MissingStaticQualifier",
                "DalbeVik Contrib",
                "Add static qualifier",
                "A static qualifier (i.e. 'ClassName.') can be added before a reference to a static member.",
                Severity.SUGGESTION);
        }

        #endregion
    }
}
