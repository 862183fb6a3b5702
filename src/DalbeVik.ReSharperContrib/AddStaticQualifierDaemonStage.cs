/*
 * Registers a daemon stage, declared against LanguageSpecificDaemonStage in its ordering, that
 * creates an AddStaticQualifierDaemonStageProcess for each daemon run and requests both
 * error-stripe marks and errors.
 */
namespace DalbeVik.ReSharperContrib
{
    using JetBrains.ProjectModel;
    using JetBrains.ReSharper.Daemon;
    using JetBrains.ReSharper.Psi;

    [DaemonStage(StagesBefore = new[] { typeof(LanguageSpecificDaemonStage) })]
	public sealed class AddStaticQualifierDaemonStage : IDaemonStage
	{
		// processKind is ignored, so every kind of daemon run gets the same process.
		public IDaemonStageProcess CreateProcess(IDaemonProcess process, 
			DaemonProcessKind processKind)
		{
			return new AddStaticQualifierDaemonStageProcess(process);
		}

		public ErrorStripeRequest NeedsErrorStripe(IPsiSourceFile sourceFile)
		{
			return ErrorStripeRequest.STRIPE_AND_ERRORS;
		}

		public ErrorStripeRequest NeedsErrorStripe(IProjectFile projectFile)
		{
			return ErrorStripeRequest.STRIPE_AND_ERRORS;
		}
	}
}
