/*
 * Holds the reference expression flagged by the daemon process so that the quick fix can rewrite
 * it later. Its severity can be configured under the key declared on it, and it stays valid only
 * while that expression is valid.
 */
namespace DalbeVik.ReSharperContrib
{
	using JetBrains.DocumentModel;
	using JetBrains.ReSharper.Daemon;
	using JetBrains.ReSharper.Psi.CSharp.Tree;

	[ConfigurableSeverityHighlighting("MissingStaticQualifier", "CSHARP",
	ToolTipFormatString = "Qualifier is missing")]
	internal sealed class AddStaticQualifierHighlight : IHighlighting
	{
		private readonly IReferenceExpression _referenceExpression;

		internal AddStaticQualifierHighlight(IReferenceExpression referenceExpression)
		{
			_referenceExpression = referenceExpression;
		}

		internal IReferenceExpression ReferenceExpression
		{
			get { return _referenceExpression; }
		}

		public string ErrorStripeToolTip
		{
			get { return ToolTip; }
		}

		public int NavigationOffsetPatch
		{
			// Zero applies no adjustment to the navigation offset.
			get { return 0; }
		}

		public string ToolTip
		{
			get { return "A reference to a static member should be preceded by a static qualifier."; }
		}

		public bool IsValid()
		{
			return _referenceExpression.IsValid();
		}
	}
}
