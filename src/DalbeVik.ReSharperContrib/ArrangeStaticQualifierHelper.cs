/*
 * Decides whether a reference expression names a static field, method, property or event without a
 * qualifier. It also rewrites such a reference by setting a qualifier built from the type
 * declaration that encloses it. The daemon process and the cleanup module share the check, and the
 * quick fix and the cleanup module share the rewrite.
 */
namespace DalbeVik.ReSharperContrib
{
	using System;
	using System.Linq;

	using JetBrains.ReSharper.Psi;
	using JetBrains.ReSharper.Psi.CSharp;
	using JetBrains.ReSharper.Psi.CSharp.Tree;

	internal static class ArrangeStaticQualifierHelper
	{
		internal static void AddStaticQualifier(IReferenceExpression referenceExpression)
		{
			var containingType = referenceExpression.GetContainingTypeDeclaration();
			// The qualifier names the type whose declaration encloses the reference.
			var qualifierString = BuildQualifierString(containingType.DeclaredElement);

			var elementFactory = CSharpElementFactory.GetInstance(referenceExpression.GetPsiModule());
			var qualifierExpression = elementFactory.CreateReferenceExpression(qualifierString);

			referenceExpression.SetQualifierExpression(qualifierExpression);
		}

		internal static bool IsReferenceToStaticMemberWithoutQualifier(IReferenceExpression referenceExpression)
		{
			var isInvalidReference = false;
			// An unresolved reference yields no element, and IsStaticMember then returns false
			// because the cast gives null.
			var targetElement = referenceExpression.Reference.Resolve().DeclaredElement;

			if(IsStaticMember(targetElement)) 
			{
				isInvalidReference = referenceExpression.QualifierExpression == null;
			}

			return isInvalidReference;
		}

		private static string BuildQualifierString(ITypeElement targetType)
		{
			var qualifier = targetType.ShortName;

			if(targetType.TypeParameters.Count() > 0)
			{
				var typeParameters =
					targetType.TypeParameters.Select(t => t.ShortName).ToArray();

				// For a type Map with type parameters TKey and TValue, this gives "Map<TKey,
				// TValue>".
				qualifier = qualifier + "<" + string.Join(", ", typeParameters) + ">";
			}

			return qualifier;
		}

		private static bool IsStaticMember(IDeclaredElement element)
		{
			var member = element as IModifiersOwner;

			return member != null && member.IsStatic && IsMemberRequiringStaticQualifier(element);
		}

		private static bool IsMemberRequiringStaticQualifier(IDeclaredElement element)
		{
			// Static elements of any other kind are never reported.
			return element is IField || element is IMethod || element is IProperty || element is IEvent;
		}
	}
}
