namespace DalbeVik.ReSharperContrib
{
	using System;
	using System.Collections.Generic;

	using JetBrains.ReSharper.Daemon;
	using JetBrains.ReSharper.Psi;
	using JetBrains.ReSharper.Psi.CSharp;
	using JetBrains.ReSharper.Psi.CSharp.Tree;
	using JetBrains.ReSharper.Psi.Util;

	/// <summary>
	/// One instance serves a single daemon run and reports all highlights of that run in one
	/// result.
	/// </summary>
	internal sealed class AddStaticQualifierDaemonStageProcess : IDaemonStageProcess
	{
		private readonly IDaemonProcess _process;

		internal AddStaticQualifierDaemonStageProcess(IDaemonProcess process)
		{
			this._process = process;
		}

		public void Execute(Action<DaemonStageResult> committer)
		{
			if(this._process.InterruptFlag) 
			{
				// If this flag is set, user has either typed something or moved caret, which
				// means that this daemon process has been terminated because it doesn't make
				// sense to complete it. We don't have to commit anything since this daemon
				// process will be relaunched with a new context.
				return;
			}

			// Make sure that we are working with code
			var file = this._process.SourceFile.GetPsiFile<CSharpLanguage>() as ICSharpFile;
			// Files without a C# PSI tree produce no result, and nothing is committed.
			if(file == null) return;

			// Go through each reference expression in the file and evaluate whether
			// it needs to be highlighted as an invalid operation.
			var highlights = new List<HighlightingInfo>();

			// Highlights are gathered into a local list and committed only once the whole file has
			// been walked.
			var processor =
				new RecursiveElementProcessor<IReferenceExpression>(referenceExpression => 
				{
					if (ArrangeStaticQualifierHelper.IsReferenceToStaticMemberWithoutQualifier(referenceExpression))
					{
						var range = referenceExpression.GetNavigationRange();

						highlights.Add(
							new HighlightingInfo(range, 
								new AddStaticQualifierHighlight(referenceExpression)));
					}
				});

			// Visits every reference expression in the file, including nested ones such as
			// arguments and qualifiers.
			file.ProcessDescendants(processor);

			// Report all highlights.
			committer(new DaemonStageResult(highlights));
		}

		public IDaemonProcess DaemonProcess
		{
			get { return this._process; }
		}
	}
}
