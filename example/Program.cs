// Does ReSharper 5's part: finds the plug-in's components by their attributes and runs them on a file.
namespace DalbeVik.ReSharperContrib.Example
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;

	using JetBrains.Application;
	using JetBrains.ComponentModel;
	using JetBrains.ReSharper.Daemon;
	using JetBrains.ReSharper.Feature.Services.Bulbs;
	using JetBrains.ReSharper.Feature.Services.CodeCleanup;
	using JetBrains.ReSharper.Intentions;
	using JetBrains.ReSharper.Psi;

	public static class Program
	{
		/// <summary>
		/// Yields a new instance of each plug-in type that carries the attribute and whose public
		/// constructor matches the arguments' runtime types exactly; the query is lazy, so every
		/// enumeration builds fresh instances.
		/// </summary>
		private static IEnumerable<T> Create<T>(Type attribute, params object[] arguments)
		{
			return Assembly.Load("DalbeVik.ReSharperContrib").GetTypes()
				.Where(type => type.IsDefined(attribute) && type.GetConstructor(Type.GetTypeArray(arguments)) != null)
				.Select(type => (T)Activator.CreateInstance(type, arguments));
		}

		public static int Main(string[] args)
		{
			// Shell components initialise first, so whatever they set up exists before any module
			// or stage runs.
			foreach(var component in Create<IShellComponent>(typeof(ShellComponentImplementationAttribute)))
			{
				component.Init();
			}

			var sourceFile = new PsiSourceFile(args[1]);
			if(args[0] == "cleanup")
			{
				var profile = new CodeCleanupProfile();
				foreach(var module in Create<ICodeCleanupModule>(typeof(CodeCleanupModuleAttribute)))
				{
					// All modules share one profile, and each stores its full-profile defaults
					// before its availability check.
					module.SetDefaultSetting(profile, CodeCleanup.DefaultProfileType.FULL);
					if(module.IsAvailable(sourceFile))
					{
						module.Process(sourceFile, profile);
					}
				}

				Console.Write(sourceFile.Text);
				return 0;
			}

			var highlights = new List<HighlightingInfo>();
			foreach(var stage in Create<IDaemonStage>(typeof(DaemonStageAttribute)))
			{
				stage.CreateProcess(new DaemonProcess(sourceFile), DaemonProcessKind.VISIBLE_DOCUMENT)
					.Execute(result => highlights.AddRange(result.Highlightings));
			}

			var text = sourceFile.Text;
			if(args[0] == "inspect")
			{
				foreach(var info in highlights)
				{
					var before = text.Substring(0, info.Range.StartOffset);
					Console.WriteLine("{0}({1},{2}): {3}: {4}", args[1], before.Split('\n').Length,
						before.Length - before.LastIndexOf('\n'), HighlightingSettingsManager.Instance.GetSeverity(info.Highlighting),
						info.Highlighting.ToolTip);
				}

				return 0;
			}

			var offset = text.Split('\n').Take(int.Parse(args[2]) - 1).Sum(line => line.Length + 1) + int.Parse(args[3]) - 1;
			// Both range ends are inclusive; each quick fix is built from the highlighting alone,
			// and the first available one is used.
			var fix = highlights.Where(info => info.Range.StartOffset <= offset && offset <= info.Range.EndOffset)
				.SelectMany(info => Create<IQuickFix>(typeof(QuickFixAttribute), info.Highlighting))
				.FirstOrDefault(quickFix => quickFix.IsAvailable(null));
			if(fix == null)
			{
				Console.Error.WriteLine("No quick fix here.");
				return 1;
			}

			((BulbItemImpl)fix).Execute(null, null);
			Console.Write(sourceFile.Text);
			return 0;
		}
	}
}
