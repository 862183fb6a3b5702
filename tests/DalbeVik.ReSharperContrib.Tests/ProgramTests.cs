/*
 * Runs Program.Main in-process on temporary .cs and .txt copies of one source, capturing standard
 * output. The tests check the inspect reports, a single quick fix and a full cleanup, and that
 * non-C# input or an empty profile changes nothing.
 */
namespace DalbeVik.ReSharperContrib.Tests
{
	using System;
	using System.IO;

	using DalbeVik.ReSharperContrib.Example;
	using JetBrains.ReSharper.Feature.Services.CodeCleanup;
	using JetBrains.ReSharper.Psi;
	using Xunit;

	public sealed class ProgramTests
	{
		/// <summary>
		/// Unqualified statics sit at 5,30 (n), 6,21 (P) and 6,65 (n in Max), with tabs counting as
		/// one column; m, this.m, Box&lt;T&gt;.n and Get are not reported.
		/// </summary>
		private const string Source = "class Box<T>\n{\n\tstatic int n;\n\tint m;\n\tstatic int P { get { return n; } }\n"
			+ "\tint Get() { return P + m + this.m + Box<T>.n + System.Math.Max(n, Get()); }\n}\n";

		private static readonly string CSharpFile = Write(".cs");
		private static readonly string TextFile = Write(".txt");

		private static string Write(string extension)
		{
			var path = Path.GetTempFileName() + extension;
			File.WriteAllText(path, Source);
			return path;
		}

		/// <summary>
		/// Redirects Console output for the call and fails unless Main returns 0.
		/// </summary>
		private static string Run(params string[] args)
		{
			var output = new StringWriter();
			Console.SetOut(output);
			Assert.Equal(0, Program.Main(args));
			return output.ToString();
		}

		[Fact]
		public void InspectListsUnqualifiedStaticReferencesOnly()
		{
			var expected = "{0}(5,30){1}{0}(6,21){1}{0}(6,65){1}";
			var message = ": SUGGESTION: A reference to a static member should be preceded by a static qualifier.\n";
			Assert.Equal(string.Format(expected, CSharpFile, message), Run("inspect", CSharpFile));
		}

		[Fact]
		public void FixQualifiesOneReferenceWithTypeParameters()
		{
			Assert.Equal(Source.Replace("return n;", "return Box<T>.n;"), Run("fix", CSharpFile, "5", "30"));
		}

		[Fact]
		public void CleanupQualifiesAllReferences()
		{
			var expected = Source.Replace("return n;", "return Box<T>.n;").Replace("return P", "return Box<T>.P").Replace("(n,", "(Box<T>.n,");
			Assert.Equal(expected, Run("cleanup", CSharpFile));
		}

		[Fact]
		public void NonCSharpFileOrCleanupSettingOffLeavesFileAlone()
		{
			Assert.Equal("", Run("inspect", TextFile));
			Assert.Equal(Source, Run("cleanup", TextFile));
			var sourceFile = new PsiSourceFile(CSharpFile);
			// A fresh profile holds none of the module's defaults, so Process leaves the text as
			// it was.
			new ArrangeStaticQualifierCleanupModule().Process(sourceFile, new CodeCleanupProfile());
			Assert.Equal(Source, sourceFile.Text);
		}
	}
}
