// Stand-in for ReSharper 5's PSI: Roslyn parses and resolves C#; each simple name is a reference expression.
namespace JetBrains.ReSharper.Psi
{
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;

	using JetBrains.ReSharper.Psi.CSharp.Tree;
	using Microsoft.CodeAnalysis;
	using Microsoft.CodeAnalysis.CSharp;

	public abstract class PsiLanguageType
	{
	}

	public interface IPsiModule
	{
	}

	public interface IFile
	{
	}

	public interface IPsiSourceFile
	{
		IFile GetPsiFile<TLanguage>() where TLanguage : PsiLanguageType;
	}

	public sealed class PsiSourceFile : IPsiSourceFile
	{
		private readonly string _path;
		private CSharpFile _file;

		public PsiSourceFile(string path)
		{
			this._path = path;
		}

		public IFile GetPsiFile<TLanguage>() where TLanguage : PsiLanguageType
		{
			// This stub ignores TLanguage and parses any path ending in .cs. Other files give
			// null.
			if(this._file == null && this._path.EndsWith(".cs"))
			{
				this._file = new CSharpFile { Root = CSharpSyntaxTree.ParseText(File.ReadAllText(this._path)).GetRoot() };
			}

			return this._file;
		}

		public string Text
		{
			get { return this._file == null ? File.ReadAllText(this._path) : this._file.Root.ToFullString(); }
		}
	}

	public interface IDeclaredElement
	{
		string ShortName { get; }
	}

	public interface IModifiersOwner
	{
		bool IsStatic { get; }
	}

	public interface ITypeElement : IDeclaredElement
	{
		IEnumerable<IDeclaredElement> TypeParameters { get; }
	}

	public interface IField
	{
	}

	public interface IMethod
	{
	}

	public interface IProperty
	{
	}

	public interface IEvent
	{
	}

	public interface IReference
	{
		ResolveResult Resolve();
	}

	public sealed record ResolveResult(IDeclaredElement DeclaredElement);

	internal class DeclaredElement : IDeclaredElement, IModifiersOwner
	{
		internal ISymbol Symbol;

		public string ShortName
		{
			get { return this.Symbol.Name; }
		}

		public bool IsStatic
		{
			get { return this.Symbol.IsStatic; }
		}

		internal static DeclaredElement Wrap(ISymbol symbol)
		{
			return symbol switch
			{
				null => null,
				IFieldSymbol => new Field { Symbol = symbol },
				IMethodSymbol => new Method { Symbol = symbol },
				IPropertySymbol => new Property { Symbol = symbol },
				IEventSymbol => new Event { Symbol = symbol },
				INamedTypeSymbol => new TypeElement { Symbol = symbol },
				_ => new DeclaredElement { Symbol = symbol }
			};
		}
	}

	internal sealed class Field : DeclaredElement, IField
	{
	}

	internal sealed class Method : DeclaredElement, IMethod
	{
	}

	internal sealed class Property : DeclaredElement, IProperty
	{
	}

	internal sealed class Event : DeclaredElement, IEvent
	{
	}

	internal sealed class TypeElement : DeclaredElement, ITypeElement
	{
		public IEnumerable<IDeclaredElement> TypeParameters
		{
			get { return ((INamedTypeSymbol)this.Symbol).TypeParameters.Select(Wrap); }
		}
	}
}

namespace JetBrains.ReSharper.Psi.Util
{
	using System;

	public sealed record RecursiveElementProcessor<T>(Action<T> Action);
}

namespace JetBrains.ReSharper.Psi.CSharp
{
	using JetBrains.ReSharper.Psi.CSharp.Tree;
	using Microsoft.CodeAnalysis.CSharp;

	public sealed class CSharpLanguage : PsiLanguageType
	{
		public static readonly CSharpLanguage Instance = new CSharpLanguage();
	}

	public sealed class CSharpElementFactory
	{
		public static CSharpElementFactory GetInstance(IPsiModule module)
		{
			return new CSharpElementFactory();
		}

		public IReferenceExpression CreateReferenceExpression(string text)
		{
			// The result has no file, so only its syntax can be used, as SetQualifierExpression
			// does.
			return new ReferenceExpression(null, SyntaxFactory.ParseExpression(text));
		}
	}
}

namespace JetBrains.ReSharper.Psi.CSharp.Tree
{
	using System.IO;
	using System.Linq;

	using JetBrains.DocumentModel;
	using JetBrains.ReSharper.Psi.Util;
	using Microsoft.CodeAnalysis;
	using Microsoft.CodeAnalysis.CSharp;
	using Microsoft.CodeAnalysis.CSharp.Syntax;

	public interface ICSharpFile : IFile
	{
		void ProcessDescendants(RecursiveElementProcessor<IReferenceExpression> processor);
	}

	public interface IReferenceExpression
	{
		IReference Reference { get; }
		IReferenceExpression QualifierExpression { get; }
		void SetQualifierExpression(IReferenceExpression qualifier);
		DocumentRange GetNavigationRange();
		TypeDeclaration GetContainingTypeDeclaration();
		IPsiModule GetPsiModule();
		bool IsValid();
	}

	public sealed record TypeDeclaration(ITypeElement DeclaredElement);

	internal sealed class CSharpFile : ICSharpFile, IPsiModule
	{
		private static readonly CSharpCompilation Compilation = CSharpCompilation.Create(null, null, Directory
			.GetFiles(Path.GetDirectoryName(typeof(object).Assembly.Location), "*.dll")
			.Select(path => MetadataReference.CreateFromFile(path)));

		internal SyntaxNode Root;

		internal SemanticModel Model
		{
			get { return Compilation.AddSyntaxTrees(this.Root.SyntaxTree).GetSemanticModel(this.Root.SyntaxTree); }
		}

		public void ProcessDescendants(RecursiveElementProcessor<IReferenceExpression> processor)
		{
			var names = this.Root.DescendantNodes().OfType<SimpleNameSyntax>().ToList();
			this.Root = this.Root.TrackNodes(names);
			foreach(var name in names)
			{
				processor.Action(new ReferenceExpression(this, name));
			}
		}
	}

	internal sealed class ReferenceExpression : IReferenceExpression, IReference
	{
		private readonly CSharpFile _file;
		private readonly ExpressionSyntax _node;

		internal ReferenceExpression(CSharpFile file, ExpressionSyntax node)
		{
			this._file = file;
			this._node = node;
		}

		private ExpressionSyntax Node
		{
			get { return this._file.Root.GetCurrentNode(this._node); }
		}

		public IReference Reference
		{
			get { return this; }
		}

		public ResolveResult Resolve()
		{
			return new ResolveResult(DeclaredElement.Wrap(this._file.Model.GetSymbolInfo(this.Node).Symbol));
		}

		public IReferenceExpression QualifierExpression
		{
			get
			{
				var node = this.Node;
				var access = node.Parent as MemberAccessExpressionSyntax;
				return access != null && access.Name == node ? new ReferenceExpression(null, access.Expression) : null;
			}
		}

		public void SetQualifierExpression(IReferenceExpression qualifier)
		{
			var name = (SimpleNameSyntax)this.Node;
			var access = SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression,
				((ReferenceExpression)qualifier)._node.WithLeadingTrivia(name.GetLeadingTrivia()), name.WithoutLeadingTrivia());
			this._file.Root = this._file.Root.ReplaceNode(name, access);
		}

		public DocumentRange GetNavigationRange()
		{
			var span = this.Node.Span;
			return new DocumentRange(span.Start, span.End);
		}

		public TypeDeclaration GetContainingTypeDeclaration()
		{
			var declaration = this.Node.Ancestors().OfType<BaseTypeDeclarationSyntax>().First();
			return new TypeDeclaration((ITypeElement)DeclaredElement.Wrap(this._file.Model.GetDeclaredSymbol(declaration)));
		}

		public IPsiModule GetPsiModule()
		{
			return this._file;
		}

		public bool IsValid()
		{
			return this.Node != null;
		}
	}
}
