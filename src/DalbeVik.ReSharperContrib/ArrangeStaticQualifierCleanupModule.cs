/*
 * Adds a code-cleanup option, enabled in every default profile, that qualifies unqualified
 * references to static fields, methods, properties and events with the name of the enclosing type.
 * Process reads the option from the profile and, when it is set, collects every such reference in
 * the C# file before rewriting each one through ArrangeStaticQualifierHelper. The module can't be
 * applied to a selection.
 */
namespace DalbeVik.ReSharperContrib
{
	using System.Collections.Generic;
	using System.ComponentModel;

	using JetBrains.ReSharper.Feature.Services.CodeCleanup;
	using JetBrains.ReSharper.Feature.Services.CSharp.CodeCleanup;
	using JetBrains.ReSharper.Psi;
	using JetBrains.ReSharper.Psi.CSharp;
	using JetBrains.ReSharper.Psi.CSharp.Tree;
	using JetBrains.ReSharper.Psi.Util;

	[CodeCleanupModule(ModulesBefore = new[] { typeof(ArrangeThisQualifier), typeof(OptimizeUsings) })]
	public sealed class ArrangeStaticQualifierCleanupModule : ICodeCleanupModule
	{
		[CategoryAttribute("DalbeVik Contrib")]
		[DisplayName("Arrange static qualifier")]
		[DefaultValue(true)]
		private sealed class ArrangeStaticQualifierCodeCleanupOptionDescriptor : CodeCleanupBoolOptionDescriptor
		{
			internal ArrangeStaticQualifierCodeCleanupOptionDescriptor()
				: base("DalbeVikArrangeStaticQualifier")
			{
			}
		}

		private readonly ArrangeStaticQualifierCodeCleanupOptionDescriptor _descriptor =
			new ArrangeStaticQualifierCodeCleanupOptionDescriptor();

		public ICollection<CodeCleanupOptionDescriptor> Descriptors
		{
			// Each call builds a new array holding the single descriptor.
			get { return new CodeCleanupOptionDescriptor[] { _descriptor }; }
		}

		public bool IsAvailableOnSelection
		{
			get { return false; }
		}

		private static void ProcessFile(ICSharpFile file)
		{
			// Collecting every reference before editing keeps the rewrites from changing the tree
			// while ProcessDescendants is still walking it.
			var references =
				GetStaticReferencesWithoutQualifier(file);

			foreach(var reference in references) 
			{
				ArrangeStaticQualifierHelper.AddStaticQualifier(reference);
			}
		}

		public PsiLanguageType LanguageType
		{
			get { return CSharpLanguage.Instance; }
		}

		public void SetDefaultSetting(CodeCleanupProfile profile, CodeCleanup.DefaultProfileType profileType)
		{
			// profileType is ignored, so the option is switched on for every default profile.
			profile.SetSetting(_descriptor, true);
		}

		public bool IsAvailable(IPsiSourceFile sourceFile)
		{
			// The module applies only to source files that have a C# PSI tree.
			return sourceFile.GetPsiFile<CSharpLanguage>() != null;
		}

		public void Process(IPsiSourceFile sourceFile, CodeCleanupProfile profile)
		{
			// GetSetting returns an object, so true.Equals gives false for a missing or
			// non-boolean value instead of failing on a cast.
			if(true.Equals(profile.GetSetting(_descriptor)))
			{
				ProcessFile(sourceFile.GetPsiFile<CSharpLanguage>() as ICSharpFile);
			}
		}

		private static IEnumerable<IReferenceExpression> GetStaticReferencesWithoutQualifier(ICSharpFile file)
		{
			var invalidReferences = new List<IReferenceExpression>();

			var processor =
				new RecursiveElementProcessor<IReferenceExpression>(referenceExpression =>
				{
					if (ArrangeStaticQualifierHelper.IsReferenceToStaticMemberWithoutQualifier(referenceExpression)) 
					{
						invalidReferences.Add(referenceExpression);
					}
				});

			// Every reference expression in the file, at any depth, passes through the check.
			file.ProcessDescendants(processor);

			return invalidReferences;
		}
    }
}
