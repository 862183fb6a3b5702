/*
 * Offers "Add static qualifier" on an AddStaticQualifierHighlight. When chosen, it prefixes the
 * flagged reference with the containing type's name through ArrangeStaticQualifierHelper.
 */
namespace DalbeVik.ReSharperContrib
{
	using System;

	using JetBrains.Application.Progress;
	using JetBrains.ProjectModel;
	using JetBrains.ReSharper.Feature.Services.Bulbs;
	using JetBrains.ReSharper.Intentions;
	using JetBrains.TextControl;
	using JetBrains.Util;

	[QuickFix]
	internal sealed class AddStaticQualifierQuickFix : BulbItemImpl, IQuickFix
	{
		private readonly AddStaticQualifierHighlight _highlight;

		public AddStaticQualifierQuickFix(AddStaticQualifierHighlight highlight)
		{
			// Rejecting null here lets the other members use _highlight without checks.
			if(highlight == null)
			{
				throw new ArgumentNullException("highlight");
			}

			this._highlight = highlight;
		}

		protected override Action<ITextControl> ExecutePsiTransaction(ISolution solution, 
			IProgressIndicator progress)
		{
			ArrangeStaticQualifierHelper.AddStaticQualifier(this._highlight.ReferenceExpression);

			// Null means no further action on the text control after the tree change.
			return null;
		}

		public override string Text
		{
			get { return "Add static qualifier"; }
		}

		public bool IsAvailable(IUserDataHolder cache)
		{
			// The fix is offered only while the highlighted reference expression is still valid.
			return this._highlight.IsValid();
		}
	}
}
